/*
 * Runs the guild shop's eight item slots. InitGameData shows guild points and sets CanMake. Update
 * then builds one slot per frame until there are eight, and repositions and shows the table. A
 * refresh is paid in gems after a confirm; its reply sets CanRef, and Update re-initialises one
 * slot per frame for eight frames. A buy looks up the slot's server entry by its 1-based index,
 * checks stock and guild points, and sends the request. The reply shows the drops, updates points
 * and marks the slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_UnionShop : GameUI 
{
    /// <summary>
    /// 限时抢购
    /// </summary>
    public GameObject baseItem;
    public UITable itemTable;
    /// <summary>
    /// Set by InitGameData; while it is set, Update builds slots until itemList holds eight.
    /// </summary>
    public bool CanMake;
    public bool CanRef;
    /// <summary>
    /// Next slot to re-initialise during a refresh, counting 0 to 8.
    /// </summary>
    public int refIndex;
    public List<GameUI_Ctrl_UnionshopItem> itemList = new List<GameUI_Ctrl_UnionshopItem>();
    /// <summary>
    /// 贡献点UI
    /// </summary>
    public UILabel guildPoint;

    void Awake()
    {
        this.Init();
    }

	void Start () 
    {
	
	}

    public override void Init()
    {
        this.InitCallBack();
        this.InitGameData();

        this.PlayerUIAnimation();
    }

    public override void InitCallBack()
    {
        GameGuild.Instance.gameRefreshGuildShopCallBack += new GameGuild.GameRefreshGuildShopCallBack(RefreshGuildShopHandler);
        GameGuild.Instance.gameGuildShopBuyCallBack += new GameGuild.GameGuildShopBuyCallBack(GuildShopBuyHandler);
    }

    public override void UnitCallBack()
    {
        GameGuild.Instance.gameRefreshGuildShopCallBack -= new GameGuild.GameRefreshGuildShopCallBack(RefreshGuildShopHandler);
        GameGuild.Instance.gameGuildShopBuyCallBack -= new GameGuild.GameGuildShopBuyCallBack(GuildShopBuyHandler);
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);

        if (GameUI_UnionHuodong.Ins != null)
            GameUI_UnionHuodong.Ins.Close();
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        this.Close();
    }

    private void Close()
    {
        Destroy(this.gameObject);
    }

    void Update()
    {
        // Instantiation is spread over frames, one slot per Update.
        if (CanMake && itemList.Count < 8)
        {
            MakeItem();
        }

        // After a refresh reply, frames 1 to 8 re-Init slots 0 to 7, and the ninth frame clears
        // CanRef and resets refIndex to 0.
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

    private void InitGameData()
    {
        this.guildPoint.text = GameGuild.Instance.guildPoint.ToString();
        CanMake = true;
    }

    private void MakeItem()
    {
        if (itemList.Count < 8)
        {
            GameObject go = (GameObject)Instantiate(baseItem);
            go.transform.parent = itemTable.gameObject.transform;
            go.transform.localPosition = Vector3.zero;
            GameUI_Ctrl_UnionshopItem luc = go.GetComponent<GameUI_Ctrl_UnionshopItem>();
            itemList.Add(luc);

            // Assigned after Add, so slots are numbered 1 to 8 (the first slot gets 1). This is
            // the key ClickBuy uses in mGuildShopData and the index GuildShopBuyHandler subtracts
            // 1 from.
            luc.index = itemList.Count;
            luc.Init();
            go.SetActive(true);

            if (itemList.Count == 8)
            {
                // The table is repositioned and shown only once all eight slots exist.
                itemTable.repositionNow = true;
                itemTable.gameObject.SetActive(true);
            }
        }
    }

    public void ClickBuy(GameObject obj)
    {
        // The clicked object is a child of the slot, so the slot component is read from its
        // parent.
        GameUI_Ctrl_UnionshopItem luc = obj.transform.parent.gameObject.GetComponent<GameUI_Ctrl_UnionshopItem>();
        GuildShopBean gsb = GameGuild.Instance.mGuildShopData[luc.index.ToString()];
        // times of 0 means the item has no purchases left; only a message is shown.
        if (gsb.times == 0)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_242));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            ClientUnionShopCtrl clientShopData = ClientUnionShopData.Instance.dic[gsb.goodId];
            // The price from the client table is compared with guild points locally before the buy
            // request is sent.
            if (GameGuild.Instance.guildPoint >= clientShopData.price)
            {
                GameGuild.Instance.GameGuildShopBuy(luc.index, gsb.goodId);
            }
            else
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Lack contribution");
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
        }
    }

    public void ClickRef()
    {
        if (GamePlayer.Instance.data.gem < ClientBaseConfig.Instance.data.guildShopGem)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_216));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, string.Format("Are you sure spend {0} diamonds for refreshing store?", ClientBaseConfig.Instance.data.guildShopGem));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            // RefShop detaches itself when the confirm fires, then requests the refresh.
            GameUI_Confirm.Ins.clickConfirmCallBack += new GameUI_Confirm.ClickConfirmCallBack(this.RefShop);
        }
    }

    void RefShop()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= new GameUI_Confirm.ClickConfirmCallBack(this.RefShop);
        GameGuild.Instance.GameRefreshGuildShop();
    }


    //Callback handler
    private void RefreshGuildShopHandler()
    {
        CanRef = true;
    }

    private void GuildShopBuyHandler(int index,List<GameDropCtrl> gameDrop)
    {
        GameTools.ShowDrops(gameDrop, this.gameObject.transform);
        this.guildPoint.text = GameGuild.Instance.guildPoint.ToString();
        // The reply's index is the 1-based slot number, so slot 3 maps to itemList[2].
        itemList[index-1].HaveExchange();
    }

}
