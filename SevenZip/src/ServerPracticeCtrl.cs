/*
 * Level and experience pairs for four practice attributes.
 */
using UnityEngine;

public class ServerPracticeCtrl
{
    public int wreck_level;
    public int wreck_exp;
    public int critical_level;
    public int critical_exp;
    public int block_level;
    public int block_exp;
    public int tenacity_level;
    public int tenacity_exp;

}
