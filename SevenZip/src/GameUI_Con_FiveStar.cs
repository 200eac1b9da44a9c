/*
 * Registers this instance as the static Ins in Awake and adds nothing else.
 */
using UnityEngine;


public class GameUI_Con_FiveStar : GameUIConbase
{
    public static GameUI_Con_FiveStar Ins;

    void Awake()
    {
        Ins = this;
    }
}
