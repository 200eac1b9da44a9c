/*
 * Before opening, copies the static inlay flag and type array onto GameUI_Ctrl_PreciousStone_Bag,
 * and Awake records this holder as Ins.
 */
using UnityEngine;

public class GameUI_Con_Bag_Precious : GameUIConbase
{    
    public static GameUI_Con_Bag_Precious Ins;
    public static bool isInlay = false;
    public static GameProType[] type = new GameProType[4];
    void Awake()
    {
        Ins = this;
    }
    public override void InitObj()
    {
        GameUI_Ctrl_PreciousStone_Bag.mIsInlay = isInlay;
        GameUI_Ctrl_PreciousStone_Bag.type = type;
    }    
	
}
