/*
 * SetData stores an item id. InitData runs the base setup and then passes that id to
 * GameUI_BuyItem's OpenPanel, so SetData must be called first.
 */
using UnityEngine;

public class Game_Con_BuyItem : GameUIConbase {

    public static Game_Con_BuyItem Ins;
    string itemId;
    void Awake()
    {
        Ins = this;
    }
    public void SetData(string id)
    {
        this.itemId = id;
    }
    public override void InitData()
    {
        base.InitData();
        GameUI_BuyItem.Ins.OpenPanel(itemId);
    }

}
