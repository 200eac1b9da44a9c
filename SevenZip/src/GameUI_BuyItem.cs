/*
 * Runs the purchase panel for one mall item. OpenPanel opens the UI and calls Init, which loads
 * the item, mall and owned records for the id and shows the owned count, the name, quantity 1 and
 * its price. AddOrReduce changes the quantity in steps read from button names and recomputes the
 * price. Buy either checks the purchase limit and sends the mall request, or opens a charge dialog
 * when the balance is short. Events attached in InitCallBack re-run Init or update the count after
 * a purchase, and close the panel when a charge dialog is confirmed.
 */
using UnityEngine;
using System;

public class GameUI_BuyItem : GameUI {
    public static GameUI_BuyItem Ins;

    //当前拥有的个数
    public UILabel curHasCountLabel;
    //购买的物品名称
    public UILabel buyItemNameLabel;
    //花费的物价
    public UILabel costPriceLabel;
    //输入框
    public UILabel inputLabel;

    //价格背景
    public UITexture priceBgTex;

    /// <summary>
    /// Filled by Init for one id. SetPrice, AddOrReduce and Buy all read mallCtrl, so Init has to
    /// run before any of them.
    /// </summary>
    private ClientItemCtrl itemCtrl;
    private ClientMallCtrl mallCtrl;
    private GameItemCtrl item;

    private string itemId;
    void Awake()
    {
        Ins = this;
    }

    void Release()
    {
        priceBgTex = null;
    }
    public void OpenPanel(string _itemId)
    {
        // itemId is stored only after Init returns. The purchase callbacks read it later and see
        // the new id.
        OpenUI(GameUIType.NONE);
        Init(_itemId);
        itemId = _itemId;
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);

        GameTools.ReleaseAtlas(gameObject);
        Release();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
        GameMall.Instance.gameMallBuyItemOkCallBack += Instance_gameMallBuyItemOkCallBack;
        GameMall.Instance.gameMallBuyEspecItemOkCallBack += Instance_gameMallBuyEspecItemOkCallBack;
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack += Instance_gameChargeDialogOkCallBack;
    }

    /// <summary>
    /// 可以吃随身面包
    /// </summary>
    /// <param name="type"></param>
    void Instance_gameMallBuyEspecItemOkCallBack(ItemUseType type)
    {
        Game_Con_BuySuccess.Ins.InstanceUIObj();
        // Builds the count text from two language strings placed around the owned count of itemId.
        curHasCountLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10129) + GameItemData.Instance.GetItem(itemId).count.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_45);
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameMall.Instance.gameMallBuyItemOkCallBack -= Instance_gameMallBuyItemOkCallBack;
        GameMall.Instance.gameMallBuyEspecItemOkCallBack -= Instance_gameMallBuyEspecItemOkCallBack;
        GameUI_CallBack.Instance.gameChargeDialogOkCallBack -= Instance_gameChargeDialogOkCallBack;
    }


    private void Init(string itemId)
    {
        itemCtrl = ClientItemData.Instance.GetClientItemCtrl(itemId);
        mallCtrl = ClientMallData.Instance.GetMallCtrlById(itemId);
        item = GameItemData.Instance.GetItem(itemId);
        // No owned record is shown as a count of 0.
        if (item == null)
        {
            curHasCountLabel.text = "Curruent\u00A0No.\u00A0is\u00A0" + 0;
        }
        else
        {
            curHasCountLabel.text = "Curruent\u00A0No.\u00A0is\u00A0" + item.count;
        }
        buyItemNameLabel.text = itemCtrl.name;
        inputLabel.text = "1";
        SetPrice(1);
    }

    private void SetPrice(int count)
    {
        // The total price comes from GameTools for this mall entry and quantity. Gem or gold is
        // compared according to priceType, with gold cast to int. Any other price type leaves own
        // at 0, so a positive cost shows red and the background texture is not changed.
        int tempCost = GameTools.GetTotalBuyPrice(mallCtrl, count);
        costPriceLabel.text = tempCost.ToString();
        int own = 0;
        switch (mallCtrl.priceType)
        {
            case PriceType.Gem:
                own = GamePlayer.Instance.data.gem;
                priceBgTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");
                break;
            case PriceType.Gold:
                own = (int)GamePlayer.Instance.data.money;
                priceBgTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                break;
        }
        if (own >= tempCost)
        {
            costPriceLabel.color = Color.white;
        }
        else
        {
            costPriceLabel.color = Color.red;
        }
    }
    public void AddOrReduce(GameObject obj)
    {
        // The label is the only store of the chosen quantity; Buy parses it again when sending.
        int currentInput = int.Parse(inputLabel.text.Trim());
        // The step is the first two characters of the button's object name, which must parse as an
        // int; for example, a name starting with 05 moves the quantity by 5.
        int pass = int.Parse(obj.name.Substring(0, 2));

        //限制不能购买超过的可购买次数
        string key = GameTools.GetAlreadyBuyKey(mallCtrl.itemId);
        int alreadyBuyCount = 0;
        if (GameMall.Instance.alreadyBuyItemCountDic.ContainsKey(key))
        {
            alreadyBuyCount = GameMall.Instance.alreadyBuyItemCountDic[key];
        }
        if (obj.name.Contains("Add"))
        {
           
            currentInput += pass;
            // For these three flags, the new quantity plus the amount already bought is capped at
            // the breadPrices count. With 5 prices, 2 already bought and a request for 4, the
            // check 4+2=6 >= 5 sets the quantity to 3.
            if (mallCtrl.flag.Equals("sc002") || mallCtrl.flag.Equals("sc003") || mallCtrl.flag.Equals("sc026"))
            {

                if (currentInput + alreadyBuyCount >= ClientMallData.Instance.breadPrices.Count)
                {
                    currentInput = ClientMallData.Instance.breadPrices.Count - alreadyBuyCount;
                }
            }
        }
        else if (obj.name.Contains("Reduce"))
        {
            currentInput -= pass;
            // Reducing never takes the quantity below 1.
            if (currentInput <= 0)
            {
                currentInput = 1;
            }
        }
        inputLabel.text = currentInput.ToString();
        SetPrice(currentInput);
    }

    public void Buy()
    {
        //判断本省是否是足够购买的货币，不足就跳到充值ui设置默认用传入的_type 充值
        long own = mallCtrl.priceType == PriceType.Gold ? (long)GamePlayer.Instance.data.money : GamePlayer.Instance.data.gem;
        // Compares the balance against the price label text rather than a recomputed total. Any
        // price type other than Gold is paid from gems.
        if (own >= int.Parse(costPriceLabel.text))
        {
            // The limit is checked only when GetKey returns a key that already has a bought count;
            // otherwise the request goes out unchecked. With 3 allowed by the VIP data and 3
            // already bought, 0 remain, so a message shows and nothing is sent.
            string key = GameMall.Instance.GetKey(mallCtrl.flag);
            if (key != null)
            {
                if (GameMall.Instance.alreadyBuyItemCountDic.ContainsKey(key))
                {
                    int alreadyBuyCount = GameMall.Instance.alreadyBuyItemCountDic[key];
                    int allBuyCount = ClientVipData.Instance.GetCanBuyCount(mallCtrl.flag);
                    if (allBuyCount - alreadyBuyCount <= 0)
                    {
                        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_151));
                        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        return;
                    }
                }
            }

            GameMall.Instance.MallBuyItem(mallCtrl.flag, int.Parse(inputLabel.text));
        }
        else
        {
            // With no mall panel open, the charge manager opens a charge dialog tied to the pay
            // card activity UI; otherwise the open mall shows its own dialog. Both calls pass 2.
            if (GameUI_Mall.instance == null)
            {
                GameChargeManager.Ins.TurnToCharge(ChargeType.Dialog, GameUIType.Game_Activity_PayCard, 2);
            }
            else
            {
                GameUI_Mall.instance.ShowChargeDialog(2);
            }
        }
    }

    void Instance_gameChargeDialogOkCallBack()
    {
        CloseUI(GameUIType.NONE);
    }

    void Instance_gameMallBuyItemOkCallBack(string flag)
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_152));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        // Re-running Init resets the quantity to 1 and refreshes the owned count and the price
        // colour against the new balance.
        Init(itemId);
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }

}
