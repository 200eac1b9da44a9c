/*
 * Fills a scrolling list with the mall entries returned by GameMall.Instance.GetVipItemCtrls. Init
 * wraps each entry as an object and passes the list to InitData of DynamicListManagerBase. The
 * SetOneItem override binds one entry to one GameUI_Ctrl_MallLiBaoItem, and Update and LateUpdate
 * forward to the base class.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_MallLiBao : DynamicListManagerBase {
    public static GameUI_Ctrl_MallLiBao instance;
    public List<ClientMallCtrl> datas = new List<ClientMallCtrl>();

    void Awake() {
        base.Awake();
        instance = this;
    }

	// Use this for initialization
	void Start () {	
	}

    /// <summary>
    /// Each list item must be a GameUI_Ctrl_MallLiBaoItem; otherwise the as cast yields null and
    /// the Release call throws.
    /// </summary>
    public void Release() {
        for (int i = 0; i < itemObjs.Count; i++) {
            (itemObjs[i] as GameUI_Ctrl_MallLiBaoItem).Release();
        }
    }

    // Update is called once per frame
	void Update () {
        DoUpdate();
    }

    public void Init() {
        datas = GameMall.Instance.GetVipItemCtrls();
        List<object> dataBases = new List<object>();
        foreach (ClientMallCtrl data in datas) {
            dataBases.Add(data);
        }
        InitData(dataBases, CameraState.Top, 0);
    }

    /// <summary>
    /// Looks up the shop item's client data by itemId and sets the icon, VIP badge, price sprites,
    /// prices and description.
    /// </summary>
    public override void SetOneItem(DynamicListItemBase itemObj, object dataBase, int index) {
        base.SetOneItem(itemObj, dataBase, index);
        ClientMallCtrl data = (ClientMallCtrl)dataBase;
        GameUI_Ctrl_MallLiBaoItem item = (GameUI_Ctrl_MallLiBaoItem)itemObj;
        ClientItemCtrl itemData = ClientItemData.Instance.datas[data.itemId];
        item.data = data;
        item.gameObject.name = index.ToString();
        item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(itemData.icon);

        // For an itemId of "it_vip5box" this leaves "5", which is 10 or less, so the badge shows
        // "5"; "it_vip12box" gives 12 and hides the badge. Any other leftover text makes int.Parse
        // throw FormatException.
        string vipStr = data.itemId.Replace("it_vip", string.Empty).Replace("box", string.Empty);
        if (int.Parse(vipStr) > 10) {
            item.vipObj.SetActive(false);
            item.vipLevelLabel.gameObject.SetActive(false);
        } else {
            item.vipObj.SetActive(true);
            item.vipLevelLabel.gameObject.SetActive(true);
            item.vipLevelLabel.text = vipStr;
        }
       
        item.buyBtMsg.target = GameUI_Mall.instance.gameObject;
        
        // Any other price type leaves both sprite names as they were.
        switch (data.priceType) {
            case PriceType.Gem:
                item.originalPriceSprite.spriteName = "Ctrl_MainMenu_GemIcon";
                item.showPriceSprite.spriteName = "Ctrl_MainMenu_GemIcon";
                break;
            case PriceType.Gold:
                item.originalPriceSprite.spriteName = "Ctrl_MainMenu_GoldIcon";
                item.showPriceSprite.spriteName = "Ctrl_MainMenu_GoldIcon";
                break;
        }
        item.showPriceLabel.text = data.promote.ToString();
        // A discounted entry shows disCountObj with price as the original amount; otherwise only
        // priceObj is shown. Both cases display promote.
        if (data.isDiscount) {
            item.disCountObj.SetActive(true);
            item.priceObj.SetActive(false);
            item.originalPriceLabel.text = data.price.ToString();
        } else {
            item.disCountObj.SetActive(false);
            item.priceObj.SetActive(true);
        }
        item.descLabel.text = itemData.desc;
    }

    void LateUpdate() {
        base.LateUpdate();
    }   
}
