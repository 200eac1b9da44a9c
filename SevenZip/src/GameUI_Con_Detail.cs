/*
 * Keeps the stone and its source type from SetData, and InitData passes them on to the stone
 * detail panel after the base setup, so SetData must come first.
 */
using UnityEngine;

public class GameUI_Con_Detail : GameUIConbase
{
    public static GameUI_Con_Detail Ins;

    private GameStoneCtrl stoneCtrl;

    private StoneFromType fromType;

    void Awake()
    { 
		Ins = this; 
	}

    public override void  InitData()
    {
        base.InitData();
        GameUI_Detail_Stone.Ins.InitData(stoneCtrl, fromType);
    }

    public void SetData(GameStoneCtrl stone, StoneFromType type)
    {
        stoneCtrl = stone;
        fromType = type;
    }
}
