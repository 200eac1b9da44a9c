/*
 * Quick panel for one consumable chosen by the static type: bread, milk, or one of three keys
 * paired with a box. Init fills the title, icon, description, owned count and gem price. ClickUse
 * consumes bread or milk directly; for a key it opens the matching box only when both key and box
 * are owned. ClickBuy buys one unit from the mall or sends the player to the charge dialog.
 * Item-use and mall-purchase success events, subscribed in Awake, call RefeashUI to redraw the
 * counts and show a message.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_FastBuy : GameUI {

    /// <summary>
    /// Static and read in Awake, so the opener must set it before the panel is instantiated; it
    /// stays set for every later panel until changed.
    /// </summary>
    public static ItemUseType type;

    public UILabel title;
    public UITexture icon;
    public UILabel info;
    public UILabel nowCount;
    public UILabel nowCost;

    void Awake()
    {
        // Init runs before the callbacks are hooked, so the static type must already be valid when
        // the object wakes.
        Init();
        InitCallBack();
    }

    /// <summary>
    /// Drops this panel's widget references and empties the ICON list owned by the HxIO singleton;
    /// that list is shared with any other user of the singleton, so they lose its entries too.
    /// </summary>
    void Clear()
    {
        title = null;
        icon = null;
        info = null;
        nowCount = null;
        nowCost = null;

        for (int i = 0; i < HxSingleton<HxIO>.Ins.ICON.Count; i++)
        {
            HxSingleton<HxIO>.Ins.ICON[i] = null;
        }
        HxSingleton<HxIO>.Ins.ICON.Clear();
    }

    public override void Init()
    {
        int kc = 0;
        int bc = 0;
        switch (type)
        {
            case ItemUseType.Bread:
                title.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_78);
                // Icon names are the item id with "ic" in front. The count uses the dictionary
                // entry directly, so an entry whose count is 0 still shows green.
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("icit_mb004");
                info.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_79);
                if (GameItemData.Instance.datas.ContainsKey("it_mb004"))
                {
                    nowCount.text = GameItemData.Instance.datas["it_mb004"].count.ToString();
                    nowCount.color = Color.green;
                }
                else {
                    // No dictionary entry means none owned, shown as a red 0.
                    nowCount.text = "0";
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
                    nowCount.color = Color.green;
                }
                else {
                    nowCount.text = "0";
                    nowCount.color = Color.red;
                }
                break;
            case ItemUseType.CuprumKey:
                title.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_256);
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("icit_yaoshi001");
                info.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_257);
                // Key panels show keys owned over boxes owned, with no colouring; for example, 2
                // keys and 5 boxes show as "2/5".
                kc=GameItemData.Instance.GetItemCount("it_yaoshi001");
                bc = GameItemData.Instance.GetItemCount("it_box005");
                nowCount.text = kc.ToString()+"/"+bc.ToString();
                break;
            case ItemUseType.SilverKey:
                title.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_258);
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("icit_yaoshi002");  
                info.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_259);
                kc = GameItemData.Instance.GetItemCount("it_yaoshi002");
                bc = GameItemData.Instance.GetItemCount("it_box006");
                nowCount.text = kc.ToString() + "/" + bc.ToString();
                break;
            case ItemUseType.GoldKey:
                title.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_260);
                icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("icit_yaoshi003");
                info.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_261);
                kc = GameItemData.Instance.GetItemCount("it_yaoshi003");
                bc = GameItemData.Instance.GetItemCount("it_box007");
                nowCount.text = kc.ToString() + "/" + bc.ToString();
                break;
        }

        // Runs for every type, including one with no case above. ClickBuy parses this text back as
        // an int, so it must stay a plain integer.
        nowCost.text = GameMall.Instance.GetMallItemPrice(type).ToString();
    }

    public override void InitCallBack()
    {
        // UnitCallBack removes both handlers again; the pairs must match, or a destroyed panel
        // keeps receiving these events.
        GameItemData.Instance.gameUseItemOKCallBack+=UseItemOKCallBack;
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
    /// Redraws only the owned counts and the price, using the same rules as Init; the title, icon
    /// and description stay as Init set them.
    /// </summary>
    public override void RefeashUI()
    {
        int kc = 0;
        int bc = 0;

        switch (type)
        {
            case ItemUseType.Bread:

                if (GameItemData.Instance.datas.ContainsKey("it_mb004"))
                {
                    nowCount.text = GameItemData.Instance.datas["it_mb004"].count.ToString();
                    nowCount.color = Color.green;
                }
                else
                {
                    nowCount.text = "0";
                    nowCount.color = Color.red;
                }
                break;
            case ItemUseType.Milk:
                if (GameItemData.Instance.datas.ContainsKey("it_nn003"))
                {
                    nowCount.text = GameItemData.Instance.datas["it_nn003"].count.ToString();
                    nowCount.color = Color.green;
                }
                else
                {
                    nowCount.text = "0";
                    nowCount.color = Color.red;
                }
                break;
            case ItemUseType.CuprumKey:
                kc = GameItemData.Instance.GetItemCount("it_yaoshi001");
                bc = GameItemData.Instance.GetItemCount("it_box005");
                nowCount.text = kc.ToString() + "/" + bc.ToString();
                break;
            case ItemUseType.SilverKey:
                kc = GameItemData.Instance.GetItemCount("it_yaoshi002");
                bc = GameItemData.Instance.GetItemCount("it_box006");
                nowCount.text = kc.ToString() + "/" + bc.ToString();
                break;
            case ItemUseType.GoldKey:
                kc = GameItemData.Instance.GetItemCount("it_yaoshi003");
                bc = GameItemData.Instance.GetItemCount("it_box007");
                nowCount.text = kc.ToString() + "/" + bc.ToString();
                break;
        }

        

        nowCost.text = GameMall.Instance.GetMallItemPrice(type).ToString();
    }

    public void Close()
    {
        // Unity defers Destroy to the end of the frame, so Clear, the unload of unreferenced
        // assets and the forced collection still run on this live component. Clearing first lets
        // the dropped references and the emptied ICON list become collectable before
        // UnloadUnusedAssets scans.
        Destroy(this.gameObject);
        this.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Bread and milk are used straight from the inventory, and the panel stays open so
    /// UseItemOKCallBack can refresh it. Each key type checks the key count and then the box count,
    /// stops with a message on the first that is zero, and otherwise uses the box item and closes
    /// the panel.
    /// </summary>
    public void ClickUse()
    {
        switch (type)
        {
            case ItemUseType.Bread:
                if (GameItemData.Instance.GetItemCount("it_mb004") > 0)
                {
                    GameItemData.Instance.UseItem("it_mb004");
                }
                else {
                    // With no bread owned, only a message shows and nothing is sent.
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_87));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                }
                break;
            case ItemUseType.Milk:
                if (GameItemData.Instance.GetItemCount("it_nn003") > 0)
                {
                    GameItemData.Instance.UseItem("it_nn003");
                }
                else {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_88));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                }
                break;
            case ItemUseType.CuprumKey:
                //铜色钥匙使用
                if (GameItemData.Instance.GetItemCount("it_yaoshi001") == 0)
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_89));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                    return;
                }

                if (GameItemData.Instance.GetItemCount("it_box005") == 0)
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_91));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                    return;
                }
                // The use request names the box item, not the key; both counts were checked above.
                GameItemData.Instance.UseItem("it_box005");
                Close();
                break;
            case ItemUseType.SilverKey:
                //银色钥匙使用
                if (GameItemData.Instance.GetItemCount("it_yaoshi002") == 0)
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_90));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                    return;
                }

                if (GameItemData.Instance.GetItemCount("it_box006") == 0)
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_92));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                    return;
                }
                GameItemData.Instance.UseItem("it_box006");
                Close();
                break;
            case ItemUseType.GoldKey:
                //金色钥匙使用
                if (GameItemData.Instance.GetItemCount("it_yaoshi003") == 0)
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_93));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                    return;
                }

                if (GameItemData.Instance.GetItemCount("it_box007") == 0)
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_94));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                    return;
                }
                GameItemData.Instance.UseItem("it_box007");
                Close();
                break;
        }

       

    }

    public void ClickBuy()
    {
        // Compares the displayed price with the player's gems. At a price of 50 with 30 gems, the
        // charge dialog opens and this panel closes; with 50 or more gems, one unit is bought.
        if (int.Parse(nowCost.text) > GamePlayer.Instance.data.gem)
        {
            Game_Con_ChargeDialog.Ins.InstanceUIObj();  
            this.Close();
        }
        else {
           
            // Quantity is fixed at one per click; the result arrives through BuyItemOKCallBack.
            GameMall.Instance.MallBuyItem(type,1);
        }

       
    }

    /// <summary>
    /// Refreshes the counts first. For bread and milk it then shows the same text Init uses as
    /// their description; key types get no message here.
    /// </summary>
    public void UseItemOKCallBack(List<GetItemCtrl> drops, int st, int sp)
    {

        RefeashUI();

        switch (type)
        {
            case ItemUseType.Bread :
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
    /// The parameter hides the static type and is ignored: the message is the same for every item,
    /// and RefeashUI still reads the static type.
    /// </summary>
    public void BuyItemOKCallBack(ItemUseType type) { 
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_82));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        RefeashUI();
    }

    
}
