/*
 * Holds the widgets and mall entry of one row in the item mall list, which
 * GameUI_Ctrl_MallDaoJu.SetOneItem fills in.
 */
using UnityEngine;

public class GameUI_Ctrl_MallDaoJuItem : DynamicListItemBase
{
    public UITexture iconTex;
    public UITexture nowPriceBgTex;
    public UITexture oriPriceBgTex;
    public UILabel nameLabel;
    public UILabel descLabel;
    public UILabel priceOriLabel;
    public UILabel priceNowLabel;
    public UILabel hasCountLabel;
    public GameObject disCountObj;

    public ClientMallCtrl mallCtrl;

    public UIButtonMessage btMsg;
    public GameUI_Ctrl_Icon iconCtrl;

    void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Clears the texture and discount object references; the labels and other fields stay set.
    /// </summary>
    public void Release()
    {
        iconTex=null;
        nowPriceBgTex = null;
        oriPriceBgTex = null;
        disCountObj = null;
    }

    void Update()
    {

    }
    void OnDrag(Vector2 delta)
    {
        base.OnDrag(delta);
    }

    /// <summary>
    /// Opens the buy dialog for this row's item and records this row as the mall's daoJuItem.
    /// int.Parse needs the button's parent to carry a numeric name, which SetOneItem gives each
    /// row.
    /// </summary>
    public void DaoJuPanelBuy(GameObject obj)
    {
        int index = int.Parse(obj.transform.parent.gameObject.name);
        string flagTemp = mallCtrl.flag;
        Game_Con_BuyItem.Ins.SetData(mallCtrl.itemId);
        Game_Con_BuyItem.Ins.InstanceUIObj();
        GameUI_Mall.instance.daoJuItem = this;
    }
}
