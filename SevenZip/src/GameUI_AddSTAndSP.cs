/*
 * Shows a panel for one of two consumable items, chosen by the static type field, and lets the
 * player use or buy that item. Awake calls Init, which fills the title, icon, description, owned
 * count and mall price, so type has to be set before the panel object wakes. ClickUse and ClickBuy
 * only send requests to the item and mall singletons. Their success events reach UseItemOKCallBack
 * and BuyItemOKCallBack, which are attached in Awake through InitCallBack. Both handlers refresh
 * the count with RefeashUI and open a confirm popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_AddSTAndSP : GameUI
{
    /// <summary>
    /// Shared by all instances and read once by Init during Awake. Changing it later affects
    /// RefeashUI, the click handlers and the callbacks, but not the title, icon, info or price
    /// already shown.
    /// </summary>
    public static ItemUseType type;
    public UILabel title;
    public UITexture icon;
    public UILabel info;
    public UILabel nowCount;
    public UILabel nowCost;

    private void Awake()
    {
        Init();
        InitCallBack();
    }
    /// <summary>
    /// 释放内存
    /// </summary>
    void Clear()
    {
        title = null;
        icon = null;
        info = null;
        nowCount = null;
        nowCount = null;
        // Nulls each entry of the icon list before clearing it. The list is reached through the
        // static HxSingleton accessor, so any other code reading that list also sees it emptied.
        for (int i = 0; i < HxSingleton<HxIO>.Ins.ICON.Count; i++)
        {
            HxSingleton<HxIO>.Ins.ICON[i] = null;
        }
        HxSingleton<HxIO>.Ins.ICON.Clear();
    }
    public override void Init()
    {
        // A type other than Bread or Milk matches no case. The labels then keep whatever the
        // prefab holds, while nowCost is still filled from the mall price for that type.
        switch (type)
        {
            case ItemUseType.Bread:
                title.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_78);
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("icit_mb004");
                info.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_79);
                // The owned count is looked up by item id. A missing key means none are owned and
                // shows a red 0. Any present entry shows green, even when its count is 0.
                if (GameItemData.Instance.datas.ContainsKey("it_mb004"))
                {
                    nowCount.text = GameItemData.Instance.datas["it_mb004"].count.ToString();
                    //显示绿色
                    nowCount.color = Color.green;
                }
                else
                {
                    nowCount.text = "0";
                    //显示红色
                    nowCount.color = Color.red;
                }
                break;
            case ItemUseType.Milk:
                title.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_80);
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("icit_nn003");
                info.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_81);
                if (GameItemData.Instance.datas.ContainsKey("it_nn003"))
                {
                    nowCount.text = GameItemData.Instance.datas["it_nn003"].count.ToString();
                    //显示绿色
                    nowCount.color = Color.green;
                }
                else
                {
                    nowCount.text = "0";
                    //显示红色
                    nowCount.color = Color.red;
                }
                break;
        }
        // The price shown is the mall price for this type, the same entry that ClickBuy purchases.
        nowCost.text = GameMall.Instance.GetMallItemPrice(type).ToString();
    }
    public override void InitCallBack()
    {
        // The singletons hold these handlers until UnitCallBack removes them. Both paths call
        // RefeashUI, which writes to nowCount.
        GameItemData.Instance.gameUseItemOKCallBack += UseItemOKCallBack;
        GameMall.Instance.gameMallBuyEspecItemOkCallBack += BuyItemOKCallBack;
    }
    public override void UnitCallBack()
    {
        GameItemData.Instance.gameUseItemOKCallBack -= UseItemOKCallBack;
        GameMall.Instance.gameMallBuyEspecItemOkCallBack -= BuyItemOKCallBack;
    }
    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);       
    }

    /// <summary>
    /// 刷新面板
    /// </summary>
    public override void RefeashUI()
    {
        // Repeats only the count part of Init; the title, icon, info and price stay as Init set
        // them.
        switch (type)
        {
            case ItemUseType.Bread:
                if (GameItemData.Instance.datas.ContainsKey("it_mb004"))
                {
                    nowCount.text = GameItemData.Instance.datas["it_mb004"].count.ToString();
                    //显示绿色
                    nowCount.color = Color.green;
                }
                else
                {
                    nowCount.text = "0";
                    //显示红色
                    nowCount.color = Color.red;
                }
                break;
            case ItemUseType.Milk:
                if (GameItemData.Instance.datas.ContainsKey("it_nn003"))
                {
                    nowCount.text = GameItemData.Instance.datas["it_nn003"].count.ToString();
                    //显示绿色
                    nowCount.color = Color.green;
                }
                else
                {
                    nowCount.text = "0";
                    //显示红色
                    nowCount.color = Color.red;
                }
                break;
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so Clear still runs on the live object. A full
    /// garbage collection is then forced after unloading unused assets.
    /// </summary>
    public void Close()
    {
        Destroy(gameObject);
        Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    public void ClickUse()
    {
        // Sends the use request only. The count label changes later, when the item data reports
        // success through UseItemOKCallBack.
        switch (type)
        {
            case ItemUseType.Bread:
                GameItemData.Instance.UseItem("it_mb004");
                break;
            case ItemUseType.Milk:
                GameItemData.Instance.UseItem("it_nn003");
                break;
        }
    }
    /// <summary>
    /// 购买物品
    /// </summary>
    public void ClickBuy()
    {
        // Buys exactly one unit of the item matching the static type.
        GameMall.Instance.MallBuyItem(type, 1);
    }

    /// <summary>
    /// 使用物品成功
    /// </summary>
    /// <param name="drops"></param>
    /// <param name="st"></param>
    /// <param name="sp"></param>
    public void UseItemOKCallBack(List<GetItemCtrl> drops, int st, int sp)
    {
        // Refreshes the count before the popup appears. The popup text is the same description
        // that Init put into info for this type.
        RefeashUI();
        switch (type)
        {
            case ItemUseType.Bread:
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_79));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                break;
            case ItemUseType.Milk:
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_81));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                break;
        }
    }

    /// <summary>
    /// 购买物品成功
    /// </summary>
    public void BuyItemOKCallBack(ItemUseType type)
    {
        // Shows the purchase popup, then refreshes the count for the static type field, not the
        // parameter of the same name.
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_82));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        RefeashUI();
    }
}
