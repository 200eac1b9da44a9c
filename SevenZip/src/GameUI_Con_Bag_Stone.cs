/*
 * SetData must be called before InstanceUIObj, because InitData then passes the stored
 * StoneFromType to GameUI_GameBagStone.Ins once the UI exists.
 */
using UnityEngine;

public class GameUI_Con_Bag_Stone : GameUIConbase
{
	public static GameUI_Con_Bag_Stone Ins;
    private StoneFromType fromType;
    void Awake()
    {
        Ins = this;
    }
    public void SetData(StoneFromType type)
    {
        fromType = type;
    }
    public override void InitData()
    {
        base.InitData();
        GameUI_GameBagStone.Ins.InitData(fromType);
    }
}
