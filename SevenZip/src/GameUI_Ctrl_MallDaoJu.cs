/*
 * Fills a scrolling list of item mall entries. Init wraps ClientMallData's item entries as objects
 * and hands them to the base list manager, which calls SetOneItem for each row it shows and needs
 * DoUpdate every frame. SetOneItem resolves the display item and writes the name, description,
 * icon, prices, discount marker and owned count into the row. Release clears references held by
 * each row.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class GameUI_Ctrl_MallDaoJu : DynamicListManagerBase {

    public static   GameUI_Ctrl_MallDaoJu  instance;
    public List<ClientMallCtrl> itemCtrls;

    public UIPanel itemPanel;
    
    void Awake()
    {
        base.Awake();
        instance = this;
    }

    public void Release()
    {
        // Every object in itemObjs must be a GameUI_Ctrl_MallDaoJuItem, since each one is cast
        // before its Release is called.
        for (int i = 0; i < itemObjs.Count; i++)
        {
            ((GameUI_Ctrl_MallDaoJuItem)this.itemObjs[i]).Release();
        }
    }

    void Start()
    {

    }

    void Update()
    {
        DoUpdate();
    }

    public void Init()
    {
        itemCtrls = ClientMallData.Instance.daoJuDatas;
        List<object> datas = new List<object>();

        foreach (ClientMallCtrl data in itemCtrls)
        {
            datas.Add(data);
        }
        InitData(datas, CameraState.Top, 0);
    }
    public override void SetOneItem(DynamicListItemBase itemObj, object data, int index)
    {
        base.SetOneItem(itemObj, data, index);
        ClientMallCtrl temp = (ClientMallCtrl)data;

        GameUI_Ctrl_MallDaoJuItem tempCtrl = (GameUI_Ctrl_MallDaoJuItem)itemObj;
        // The two pack flags are displayed through the it_jinjiejiaonang item data rather than
        // through the entry's own itemId.
        string itemIdTemp = "";
        if (temp.flag.Equals("sc020") || temp.flag.Equals("sc005"))//进阶礼包
        {
            itemIdTemp = "it_jinjiejiaonang";
        }
        else
        {
            itemIdTemp = temp.itemId;
        }
        string icon = "";
        ClientItemCtrl itemTemp = ClientItemData.Instance.datas[itemIdTemp];
        // The row is named by its index, and the buy handler parses that name back from the
        // button's parent.
        tempCtrl.gameObject.name = index.ToString();
        if (temp.flag.Equals("sc020"))
        {
            // The pack flags append a language string to the description and use their own icon
            // names instead of the item's icon.
            tempCtrl.descLabel.text = itemTemp.desc + "," + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10140);
             icon = "icit_jinjiejiaonang1";
        }
        else if (temp.flag.Equals("sc005"))
        {
             tempCtrl.descLabel.text = itemTemp.desc + "," + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10141);
            icon = "icit_jinjiejiaonang2";
        }
        else
        {
            tempCtrl.descLabel.text = itemTemp.desc;
             icon = itemTemp.icon;
        }

        tempCtrl.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(icon);

        // Points the button message at this row so the click reaches this row's component.
        tempCtrl.btMsg.target = tempCtrl.gameObject;

		tempCtrl.mallCtrl = temp;

        // newPrice comes from GameTools.GetBuyPrice and is shown as the current price, while
        // temp.price is shown as the original price.
        int newPrice = GameTools.GetBuyPrice(temp);
       
        switch (temp.priceType)
        {
            case PriceType.Gem:

                tempCtrl.priceNowLabel.text = newPrice.ToString();
                tempCtrl.priceOriLabel.text = temp.price.ToString();

                tempCtrl.nowPriceBgTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");
                tempCtrl.oriPriceBgTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");

                break;

            case PriceType.Gold:

                tempCtrl.priceNowLabel.text = newPrice.ToString();
                tempCtrl.priceOriLabel.text = temp.price.ToString();

                tempCtrl.oriPriceBgTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
                tempCtrl.nowPriceBgTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");

                break;
        }
        // Set again after the switch so that price types other than gem and gold still show the
        // current price, though their icons and original price label are left unchanged.
        tempCtrl.priceNowLabel.text = newPrice.ToString();
        if (temp.isDiscount)
        {
            tempCtrl.disCountObj.SetActive(true);
        }
        else
        {
            tempCtrl.disCountObj.SetActive(false);
        }
        tempCtrl.nameLabel.text = itemTemp.name;
        // The owned count uses the entry's own itemId, even for the two pack flags.
        tempCtrl.hasCountLabel.text = GameItemData.Instance.GetItemCount(temp.itemId).ToString();
        // The icon control gets an item drop built from the display item id, which is used as both
        // id and insId.
        DropCtrl dropCtrl = new DropCtrl();
        dropCtrl.type = (int)DropType.ITEM;
        dropCtrl.id = itemIdTemp;
        dropCtrl.insId = itemIdTemp;
        tempCtrl.iconCtrl.Init(dropCtrl);
    }

   
}
