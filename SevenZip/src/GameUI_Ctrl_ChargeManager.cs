/*
 * Builds the scrolling list of charge offers. Init collects offer keys from the charge
 * dictionaries, gated by two helper lock checks, adds the whole product list, and hands the keys
 * to the list base class through InitData. The base class then calls SetOneItem for each shown
 * row, and that method fills the row's labels, price, background and icon from the offer's type
 * value. Update drives the list each frame through DoUpdate. Release forwards to every pooled row.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_ChargeManager : DynamicListManagerBase
{
    private bool isFirst;

    private void Awake()
    {
        base.Awake();
    }

    private void Start()
    {

    }

    public void Release()
    {
        // Every pooled object in itemObjs must be a GameUI_Ctrl_ChargeItem, because the cast
        // throws otherwise.
        for (int i = 0; i < itemObjs.Count; i++)
        {
            ((GameUI_Ctrl_ChargeItem)itemObjs[i]).Release();
        }
    }

    public void Init()
    {
        // Insertion order is display order: type-3 keys come first when the third-pay check
        // passes, then type-2 keys, then the product list. Every element must be a string, because
        // SetOneItem casts dataCtrl to string.
        List<object> chargeDatas = new List<object>();
        if(PELTERIA_Helper.GetThirdPayKeyLock())
        {
            foreach (KeyValuePair<string, ClientChargeCtrlEN> item in ClientVipData.Instance.en_apple_ChargeDic)
            {
                if (item.Value.type == 3)
                {
                    chargeDatas.Add(item.Key);

                    Debug.Log(item.Key + "----------" + item.Value.productId + "----------" + item.Value.productId);
                }

            }
        }
      

        if(PELTERIA_Helper.GetKeyLock())
        {
            foreach (KeyValuePair<string, ClientChargeCtrlEN> item in ClientVipData.Instance.en_android_ChargeDic)
            {
                if (item.Value.type == 2)
                {
                    chargeDatas.Add(item.Key);

                    Debug.Log(item.Key + "----------" + item.Value.productId + "----------");
                }

            }
        }

        // The product list is added whatever the two checks return, so a key that also passed a
        // filtered pass appears twice.
        for (int i = 0; i < ClientVipData.Instance.en_android_productList.Count; i++)
        {
            chargeDatas.Add(ClientVipData.Instance.en_android_productList[i]);
        }
        InitData(chargeDatas, CameraState.Top, 0);
    }

    private void Update()
    {
        DoUpdate();
    }

    public override void SetOneItem(DynamicListItemBase itemObj, object dataCtrl, int index)
    {
        base.SetOneItem(itemObj, dataCtrl, index);
        // The row object is renamed to its data index, so the third entry becomes "2".
        itemObj.name = index.ToString();
        GameUI_Ctrl_ChargeItem item = (GameUI_Ctrl_ChargeItem)itemObj;
        string ctrl = (string)dataCtrl;
        item.productKey = ctrl;
        // For every type, the key is looked up in en_android_ChargeDic, and a key missing from it
        // throws KeyNotFoundException.
        ClientChargeCtrlEN clientVIP = ClientVipData.Instance.en_android_ChargeDic[ctrl];

        // 调整描述和名字
        if (clientVIP.type == 0)
        {
            // For type 0, only the description depends on first-pay state. NOPAY shows firstDesc,
            // and the two award states show desc.
            switch (ServerVIP.Ins.GetFirstPayState)
            {
                case FirstPayState.NOGETAWARD:
                case FirstPayState.HAVEGETAWARD:
                    item.nameLabel.text = clientVIP.title;
                    item.descLabel.text = clientVIP.desc;
                    break;
                case FirstPayState.NOPAY:
                    item.nameLabel.text = clientVIP.title;
                    item.descLabel.text = clientVIP.firstDesc;
                    break;
            }
        }
        else if (clientVIP.type == 2)
        {
            item.nameLabel.text = clientVIP.title;
            item.descLabel.text = clientVIP.desc;
        }
        else if (clientVIP.type == 3)
        {
            item.nameLabel.text = clientVIP.title;
            item.descLabel.text = clientVIP.desc;
            // Type 3 shows the fixed text "GO" in place of a price and hides the money icon.
            item.priceLabel.text = "GO";
            item.bgSprite.spriteName = "ChargeBg2";
            item.moneyIcon.SetActive(false);
            item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("Charge1000");
        }

        // Every other type switches the money icon back on, which matters when a recycled row last
        // showed a type-3 offer. Type 1 gets a price here but no title or description in this
        // method.
        if (clientVIP.type != 3)
        {
            item.moneyIcon.SetActive(true);
            item.priceLabel.text = ClientVipData.Instance.en_android_ChargeDic[ctrl].money.ToString();
        }



        // Background and icon are chosen per type. Type 3 repeats the values set in its earlier
        // branch, and any other type keeps the recycled row's sprite and texture.
        switch (clientVIP.type)
        {
            case 0:
                item.bgSprite.spriteName = "ChargeBg2";
                item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther(clientVIP.icon);
                break;
            case 1:
                item.bgSprite.spriteName = "ChargeBg0";
                item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("ChargeJi");
                break;
            case 2:
                item.bgSprite.spriteName = "ChargeBg1";
                item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("ChargeYue");
                break;
            case 3:
                item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("Charge1000");
                item.bgSprite.spriteName = "ChargeBg2";
                break;
        }
    }
}
