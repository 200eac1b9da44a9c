/*
 * Sets Ins on Awake, and its InitData override only calls the empty base.
 */
using UnityEngine;

public class GameUI_Con_FightResult : GameUIConbase
{
    public static GameUI_Con_FightResult Ins;
    void Awake()
    {
        Ins = this;
    }
    public override void InitData()
    {
        base.InitData();   
    }
}
