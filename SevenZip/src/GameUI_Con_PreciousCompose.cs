/*
 * Passes the static crystal data to GameUI_Ctrl_PreciousStone_Compose in InitObj, before its
 * prefab is created.
 */
using UnityEngine;

public class GameUI_Con_PreciousCompose : GameUIConbase
{
    public static GameCrystalCtrl mCrystalData;

    public static GameUI_Con_PreciousCompose Ins;
    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_Ctrl_PreciousStone_Compose.mCrystalData = mCrystalData;
    }
}
