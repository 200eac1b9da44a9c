/*
 * Runs the mystery shop screen, which has eight item slots. GameUI_MysteryShop subscribes to
 * server callbacks in Start. Update then creates one slot per frame once shop data exists, and
 * during a refresh it re-inits one existing slot per frame. Each GameUI_Ctrl_MysteryItem reads its
 * server entry by its 1-based index, finds the client definition through the entry's flag, and
 * shows price, stock, currency, quality and any discount. Buy and refresh clicks check local
 * balances before calling ServerActivities, and the replies come back through the subscribed
 * callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_MysteryItem : MonoBehaviour
{
    /// <summary>
    /// This is the 1-based slot number that MakeItem sets. Its text form is the key into
    /// mysteryMap.
    /// </summary>
    public int index;
    public UILabel itemCount;
    public UILabel itemName;
    public UISprite qualitySprite;
    public UITexture icon;
    public UILabel quality;
    public UILabel needCrystal;
    public UILabel payType;

    public GameObject mActive;
    public UILabel mNewValue;
    public UILabel mDiscount;
    double discount = 0;

    public void Init()
    {
        // The server entry is looked up by the slot number as text, so slot 3 reads
        // mysteryMap["3"]. The entry's flag then selects the client-side definition.
        MysteryShopCtrl ctrl = ServerActivities.Instance.shop.mysteryMap[index.ToString()];
        ClientMysteryShopCtrl client = ClientMysteryShop.Instance.dic[ctrl.flag];

        itemName.text = client.Name;
        needCrystal.text = client.price.ToString();
        // When time is 0 the stock shows as 0. ClickBuy refuses the purchase on the same
        // condition.
        if (ctrl.time == 0)
        {
            itemCount.text = "0";
        }
        else
        {
            itemCount.text = client.number.ToString();
        }
        // Pay types 1, 2 and 3 match the crystal, gem and money checks in ClickBuy. Any other
        // value leaves the label as it was.
        switch (client.payType)
        { 
            case 1:
                payType.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_46);
                break;
            case 2:
                payType.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
                break;
            case 3:
                payType.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
                break;
        }
        // Card and card-chip drops show the card's quality sprite and text. Equipment chips show
        // the equipment quality text without the sprite. Every other drop type is shown at BAI
        // quality.
        switch ((DropType)client.dropType)
        { 
            case DropType.CardChip:
            case DropType.CARD:
                qualitySprite.enabled = true;
                qualitySprite.spriteName = "Quality_" + ClientCardData.Instance.GetClientCardCtrl(client.dropId).quality;
                quality.text = GameTools.GetQualityFont((QuType)ClientCardData.Instance.GetClientCardCtrl(client.dropId).quality);
                quality.color = GameTools.GetSkillColor((QuType)ClientCardData.Instance.GetClientCardCtrl(client.dropId).quality);
                break;
            case DropType.EquipmentChip:
                qualitySprite.enabled = false;
                quality.text = GameTools.GetQualityFont((QuType)ClientEquipment.Instance.GetEquipCtrl(client.dropId).quality);
                quality.color = GameTools.GetSkillColor((QuType)ClientEquipment.Instance.GetEquipCtrl(client.dropId).quality);
                break;
            default:
                qualitySprite.enabled = false;
                quality.text = GameTools.GetQualityFont(QuType.BAI);
                quality.color = GameTools.GetSkillColor(QuType.BAI);
                break;
        }

        icon.mainTexture = client.Icon;

        if (GameActivities.Instance.CanMystery)
        {
            mActive.SetActive(true);
            // MysteryDiscount is a percentage. With 80 the multiplier is 0.8, so a price of 250
            // shows 200 after the int cast truncates it, and the discount label shows 8.
            discount = (double)((double)GameActivities.Instance.MysteryDiscount / 100.0f);
            mNewValue.text = ((int)(client.price * discount)).ToString();
            mDiscount.text = System.Convert.ToInt64((double)((double)discount * 10.0f)).ToString();
        }
        else
        {
            mActive.SetActive(false);
        }
    }
}

public class GameUI_MysteryShop : GameUI
{
    public UILabel crystalCount;
    public UILabel refTime;
    public UILabel refObjCount;

    public GameObject baseItem;
    public UITable itemTable;

    /// <summary>
    /// Slots are kept in creation order, so position i holds the slot whose index is i+1.
    /// BuyInMysteryCallBack depends on this order.
    /// </summary>
    public List<GameUI_Ctrl_MysteryItem> itemList = new List<GameUI_Ctrl_MysteryItem>();

    void Awake()
    {}

	// Use this for initialization
	void Start () {
        // Init may call EnterMystery. Its reply handler, firstEnterOKCallBack, is subscribed by
        // the next line.
        Init();
        InitCallBack();
        PlayerUIAnimation();
	}

    /// <summary>
    /// CanMake lets Update build slots. CanRef and refIndex drive the refresh that Ref starts,
    /// which runs one slot per frame.
    /// </summary>
    public bool CanMake = false;
    public bool CanRef = false;
    public int refIndex = 0;
    public int index = 0;

	// Update is called once per frame
	void Update () {
        // This builds at most one slot per frame until eight exist.
        if (CanMake && itemList.Count < 8)
        {
            MakeItem();
        }
        // Each frame re-inits one slot. On the frame after slot 7 is done, CanRef is cleared and
        // refIndex goes back to 0.
        if (CanRef && refIndex < 8)
        {
            itemList[refIndex].Init();
            refIndex++;
        }
        else if (CanRef && refIndex == 8)
        {
            CanRef = false;
            refIndex = 0;
        }
	}

    public override void Init()
    {
        crystalCount.text = GamePlayer.Instance.data.crystal.ToString();
        refObjCount.text = GameItemData.Instance.RefCount.ToString();
        // A shopCD of -1 leaves the timer label unchanged.
        if (ServerActivities.Instance.shopCD != -1)
        {
            refTime.text = GameTools.FormatTime(ServerActivities.Instance.shopCD);
        }
        // If shop data is already there, slots can be built straight away. Otherwise EnterMystery
        // is requested, and firstEnterOKCallBack sets CanMake when the reply comes.
        if (ServerActivities.Instance.shop != null)
        {
            CanMake = true;
        }
        else
        {
            ServerActivities.Instance.EnterMystery();
        }
    }

    void Ref()
    {
        CanRef = true;
        refIndex = 0;
    }

    void MakeItem()
    {
        if (itemList.Count == 8)
        {
            return;
        }
        GameObject baseObj = (GameObject)Instantiate(baseItem);
        // The new slot is placed under the table at the local origin, and the table lays it out
        // later.
        baseObj.transform.parent = itemTable.gameObject.transform;
        baseObj.transform.localPosition = Vector3.zero;
        GameUI_Ctrl_MysteryItem item = baseObj.GetComponent<GameUI_Ctrl_MysteryItem>();
        itemList.Add(item);
        // The index is read after Add, so the first slot gets 1, which matches the 1-based
        // mysteryMap keys.
        item.index = itemList.Count;
        item.Init();
        baseObj.SetActive(true);
        // Once the eighth slot exists, the table repositions its children and becomes visible.
        if (itemList.Count == 8)
        {
            itemTable.repositionNow = true;
            itemTable.gameObject.SetActive(true);
        }
    }

    public override void OpenUI(GameUIType _type)
    {
        
    }

    public override void CloseUI(GameUIType type)
    {
        Close();
    }

    public override void InitCallBack()
    {
        ServerActivities.Instance.enterMysteryCallBack += firstEnterOKCallBack;
        ServerActivities.Instance.shopCDChangeCallBack += RefTimeChangeCallBack;
        ServerActivities.Instance.refMysteryCallBack += RefMesteryCallBack;
        ServerActivities.Instance.buyInMysteryCallBack += BuyInMysteryCallBack;
    }

    public override void UnitCallBack()
    {
        // This removes the same four handlers that InitCallBack added, so a destroyed screen gets
        // no more server updates.
        ServerActivities.Instance.enterMysteryCallBack -= firstEnterOKCallBack;
        ServerActivities.Instance.shopCDChangeCallBack -= RefTimeChangeCallBack;
        ServerActivities.Instance.refMysteryCallBack -= RefMesteryCallBack;
        ServerActivities.Instance.buyInMysteryCallBack -= BuyInMysteryCallBack;
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// 购买
    /// </summary>
    public void ClickBuy(GameObject obj)
    {
        // The clicked button sits directly under a slot object, and that slot's component supplies
        // the index.
        GameUI_Ctrl_MysteryItem mysteryIndex = obj.transform.parent.gameObject.GetComponent<GameUI_Ctrl_MysteryItem>();

        MysteryShopCtrl shopCtrl = ServerActivities.Instance.shop.mysteryMap[mysteryIndex.index.ToString()];

        if (shopCtrl.time == 0)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_242));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        ClientMysteryShopCtrl ClienMyCtrl = ClientMysteryShop.Instance.dic[shopCtrl.flag];
        int price = ClienMyCtrl.price;
        // This applies the same discount as the label, so the price checked and sent equals the
        // price shown.
        if (GameActivities.Instance.CanMystery)
        {
            double discount = (double)((double)GameActivities.Instance.MysteryDiscount / 100.0f);
            price = (int)(ClienMyCtrl.price * discount);
        }
        // Each pay type compares its own balance with the discounted price: 1 uses crystal, 2 uses
        // gem and 3 uses money. It then either sends the purchase or shows a shortage message, and
        // any other pay type does nothing.
        switch (ClienMyCtrl.payType)
        {
            case 1:
                if (GamePlayer.Instance.data.crystal >= price)
                {
                    ServerActivities.Instance.BuyInMystery(ClienMyCtrl.payType, price, mysteryIndex.index, shopCtrl.flag);
                }
                else
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_243));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                }
                break;

            case 2:
                if (GamePlayer.Instance.data.gem >= price)
                {
                    ServerActivities.Instance.BuyInMystery(ClienMyCtrl.payType, price, mysteryIndex.index, shopCtrl.flag);
                }
                else
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_216));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                }
                break;

            case 3:
                if (GamePlayer.Instance.data.money >= price)
                {
                    ServerActivities.Instance.BuyInMystery(ClienMyCtrl.payType, price, mysteryIndex.index, shopCtrl.flag);
                }
                else
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_244));
                    GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void ClickRef()
    {
        // The refresh mode is 0 when the cooldown is 0 and 2 when the player holds refresh items.
        // Otherwise it is mode 1, which needs more than 20 gems, so a player with exactly 20 gems
        // gets the shortage message.
        if (ServerActivities.Instance.shopCD == 0)
        {
            ServerActivities.Instance.RefMystery(0);
        }
        else if (GameItemData.Instance.RefCount > 0)
        {
            ServerActivities.Instance.RefMystery(2);
        }
        else
        {
            if (GamePlayer.Instance.data.gem <= 20)
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_216));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
            else
            {
                ServerActivities.Instance.RefMystery(1);
            }
        }
    }

    private void Close()
    {
        Destroy(this.gameObject);
    }

    private void RefFree()
    {
    }

    private void RefWithObj()
    {
    }

    private void RefWithGem()
    {
    }

    private void firstEnterOKCallBack()
    {
        CanMake = true;
    }

    private void RefCDTime()
    {
        Ref();
    }

    private void RefTimeChangeCallBack()
    {
        if (ServerActivities.Instance.shopCD != -1)
        {
            refTime.text = GameTools.FormatTime(ServerActivities.Instance.shopCD);
        }
    }

    /// <summary>
    /// After a refresh, the balances and timer are redrawn and Ref re-inits every slot over the
    /// following frames.
    /// </summary>
    private void RefMesteryCallBack()
    {
        crystalCount.text = GamePlayer.Instance.data.crystal.ToString();
        refObjCount.text = GameItemData.Instance.RefCount.ToString();
        if (ServerActivities.Instance.shopCD != -1)
        {
            refTime.text = GameTools.FormatTime(ServerActivities.Instance.shopCD);
        }
        RefCDTime();
    }

    /// <summary>
    /// index is the 1-based slot number, so slot 3 is itemList[2]. Only its stock label is set to
    /// 0, and Init is not run again.
    /// </summary>
    private void BuyInMysteryCallBack(int index, List<GameDropCtrl> gameDrop)
    {
        GameTools.ShowDrops(gameDrop, this.gameObject.transform);
        itemList[index - 1].itemCount.text = "0";
        crystalCount.text = GamePlayer.Instance.data.crystal.ToString();
    }
}
