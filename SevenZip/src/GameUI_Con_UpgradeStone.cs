/*
 * Keeps the stone and source type from SetData, and InitData opens the upgrade panel with them
 * after the base setup, so SetData must be called first.
 */
using UnityEngine;


public class GameUI_Con_UpgradeStone : GameUIConbase
{
    public static GameUI_Con_UpgradeStone Ins;

    private GameStoneCtrl stone;

    private StoneFromType type;

    void Awake()
    { 
		Ins = this; 
	}

    public override void  InitData()
    {
        base.InitData();
        
        GameUI_UpgradeStone.instance.OpenUpgradePanel(this.stone, this.type);
    }

    public void SetData(GameStoneCtrl stone, StoneFromType type)
    {
        this.stone = stone;
        this.type = type;
    }
}
