/*
 * Plain holder for one cultivate type's level, experience and the derived arg that GameCultivate
 * fills in.
 */
using UnityEngine;

public class GameCultivateCtrl
{
    public int level;
    public int exp;
    public int arg;
}
