/*
 * The compose window for the static mCrystalData. It shows the target crystal from the synthesis
 * table, the source crystal as material icons, the success rate, the gold cost and how many of the
 * item named by zhufushi are used. Add and Minus change UseZhuFuCount within the owned count and
 * the bless table maximum, and offer a purchase when none are left. Compose checks gold and asks
 * for confirmation, and either answer sends ComposeCrystal. GameCrystal then calls
 * ComposeCallback. On success an effect plays and Update calls AnimaOver after 1.5 seconds.
 * GoCompose reloads the stack and either resets for another try or closes.
 */
using UnityEngine;

public class GameUI_Ctrl_PreciousStone_Compose : GameUI 
{
    public UITexture mIcon;
    public UILabel mName;
    public UILabel mLevel;
    public UITexture[] mItemIcon;
    public UILabel[] mItemLvel;
    public UILabel mPercent;
    public UILabel mStoneCount;
    public UILabel mGold;

    /// <summary>
    /// Kept as text already divided by 100, e.g. rate 5000 becomes "50".
    /// </summary>
    string baseRate = string.Empty;
    /// <summary>
    /// Rate per stone, e.g. blessRate 250 gives 2.5, so 3 stones show "+7.5%".
    /// </summary>
    float addRate = 0;
    int maxBlessCount = 0;
    
    /// <summary>
    /// A field initializer, so ClientBaseConfig must be loaded before this component is created.
    /// </summary>
    string zhufushi = ClientBaseConfig.Instance.data.zhufushi;
    int UseZhuFuCount = 0;
    int zhufuCount = 0;
    public static GameUI_Ctrl_PreciousStone_Compose Ins;
    public static GameCrystalCtrl mCrystalData;
    public GameObject anima;

    /// <summary>
    /// Blocks repeat Compose clicks while a request or its dialogs are pending; GoCompose and
    /// CancelCompose clear it.
    /// </summary>
    bool isComposing = false;

    void Awake()
    {
        // mCrystalData must be set before this window is instantiated, because Init reads it right
        // away.
        Ins = this;
        Init();
    }
    public override void Init()
    {
        InitCallBack();
        InitGameData();
    }

    public override void InitCallBack()
    {
        // Paired with UnitCallBack, which removes the same two handlers.
        GameMall.Instance.gameMallBuyItemOkCallBack += BuyItemOkCallBack;
        GameCrystal.Instance.gameComposeCrystalOKCallBack += ComposeCallback;
    }

    public override void UnitCallBack()
    {
        GameMall.Instance.gameMallBuyItemOkCallBack -= BuyItemOkCallBack;
        GameCrystal.Instance.gameComposeCrystalOKCallBack -= ComposeCallback;
    }

    void InitGameData()
    {
        zhufuCount = GameItemData.Instance.GetItemCount(zhufushi);
        ClientCrystalCtrl crystalCtrl = ClientCrystal.Instance.GetCrystalCtrl(mCrystalData.id);
        // The target crystal comes from the synthesis entry's targetId; the materials shown are
        // the source crystal itself.
        string targetId = ClientCrystal.Instance.GetSynthesisCtrl(mCrystalData.id).targetId;
        ClientCrystalCtrl newCrystalCtrl = ClientCrystal.Instance.GetCrystalCtrl(targetId);
        mIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPreciousStone(newCrystalCtrl.icon);
        mName.text = newCrystalCtrl.name;
        mLevel.text = "Lv." + newCrystalCtrl.level.ToString();

        for (int i = 0; i < mItemIcon.Length; ++i)
        {
            mItemIcon[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPreciousStone(crystalCtrl.icon);
            mItemLvel[i].text = "Lv." + mCrystalData.level.ToString();
        }

        // Shows the selected number followed by the owned number in brackets.
        mStoneCount.text = "選擇使用" + UseZhuFuCount.ToString()+"(" + zhufuCount + ")個祝福石";
        baseRate = (ClientCrystal.Instance.GetSynthesisCtrl(mCrystalData.id).rate / 100f).ToString();
        addRate = ClientCrystal.Instance.GetBless(mCrystalData.level).blessRate / 100f;
        maxBlessCount = ClientCrystal.Instance.GetBless(mCrystalData.level).maxCount;
        mPercent.text = "合成成功率：" + baseRate + "%  +" + addRate * UseZhuFuCount + "%";
        mGold.text = ClientCrystal.Instance.GetSynthesisCtrl(mCrystalData.id).gold.ToString();
    }
    public void Add()
    {
        // The owned count is checked first, then the bless maximum. Owning 2 with 2 selected
        // offers a purchase. Owning 10 with max 5 and 5 selected shows the limit message.
        if (UseZhuFuCount < zhufuCount)
        {
            if (UseZhuFuCount < maxBlessCount)
            {
                ++UseZhuFuCount;
                mStoneCount.text = "選擇使用" + UseZhuFuCount.ToString() + "(" + zhufuCount + ")個祝福石";
                mPercent.text = "合成成功率：" + baseRate + "%  +" + (addRate * UseZhuFuCount).ToString("F1")+"%";                
            }
            else
            {
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10202));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            }
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10197));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            // buyItem detaches itself and then opens the buy window; BuyItemOkCallBack updates the
            // owned count later.
            GameUI_Confirm.Ins.clickConfirmCallBack += buyItem;
        }
    }

    public void buyItem()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= buyItem;
        Buy();
    }

    public void Minus()
    {
        // The selection never goes below 0.
        if (UseZhuFuCount > 0)
        {
            --UseZhuFuCount;
            mStoneCount.text = "選擇使用" + UseZhuFuCount.ToString() + "(" + zhufuCount + ")個祝福石";
            mPercent.text = "合成成功率：" + baseRate + "%  +" + (addRate * UseZhuFuCount).ToString("F1") + "%";
        }
    }
    public void ClickClose()
    {
        // Refreshes the bag list, if it is open, so its counts reflect the compose results.
        if (GameUI_Ctrl_PreciousStone_Bag.Ins != null)
        {
            GameUI_Ctrl_PreciousStone_Bag.Ins.InitGameData();
        }
        CloseUI(GameUIType.NONE);
    }
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();
    }
    private void Close()
    {
        Destroy(this.gameObject);
    }
    //合成按鈕
    public void Compose()
    {
        if (isComposing)
        {
            return;
        }
        // With too little gold, the method returns before isComposing is set, so the player can
        // try again.
        if(ServerPlayer.Instance.data.gold<ClientCrystal.Instance.GetSynthesisCtrl(mCrystalData.id).gold)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_244));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        string tmp = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10200);
        // The "#" in the text is replaced with the synthesis entry's reserveGem value.
        tmp = tmp.Replace("#", ClientCrystal.Instance.GetSynthesisCtrl(mCrystalData.id).reserveGem.ToString());
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL,tmp);
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        //是
        GameUI_Confirm.Ins.clickConfirmCallBack += ComposePro;
        //否
        GameUI_Confirm.Ins.clickCancelCallBack += ComposeNor;
        // Set only after both answers are wired, so every path that ends in a callback can clear
        // it.
        isComposing = true;
    }
    public void ComposePro()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= ComposePro;
        GameUI_Confirm.Ins.clickCancelCallBack -= ComposeNor;
        // ComposePro sends 1 and ComposeNor sends 0 as the last argument; otherwise both send the
        // same request.
        GameCrystal.Instance.ComposeCrystal(mCrystalData.id, UseZhuFuCount, 1);
    }
    public void ComposeNor()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= ComposePro;
        GameUI_Confirm.Ins.clickCancelCallBack -= ComposeNor;
        GameCrystal.Instance.ComposeCrystal(mCrystalData.id, UseZhuFuCount, 0);
    }
    //当合成水晶成功的时候逥ui
    public void ComposeCallback(bool success)
    {
        // The material icons are hidden whatever the result; GoCompose shows them again when
        // another compose is possible.
        for (int i = 0; i < mItemIcon.Length; ++i)
        {
            mItemIcon[i].gameObject.SetActive(false);
            mItemLvel[i].gameObject.SetActive(false);
        }
        if (success)
        {
            GameObject tmp = GameObject.Instantiate(anima) as GameObject;
            tmp.SetActive(true);
            tmp.transform.parent = this.transform;
            tmp.transform.localPosition = new Vector3(0,100, -800);
            // The effect is removed after 2 seconds, while Update calls AnimaOver after 1.5
            // seconds.
            Destroy(tmp, 2f);
            isAnimaStart = true;
        }
        else
        {
            // A failure leads to the same GoCompose and CancelCompose pair as the success path.
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10198));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            GameUI_Confirm.Ins.clickConfirmCallBack += GoCompose;
            GameUI_Confirm.Ins.clickCancelCallBack += CancelCompose;
        }
    }
    public void AnimaOver()
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10184));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        GameUI_Confirm.Ins.clickConfirmCallBack += GoCompose;
        GameUI_Confirm.Ins.clickCancelCallBack += CancelCompose;
    }
    /// <summary>
    /// 合成成功確認
    /// </summary>
    public void GoCompose()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= GoCompose;
        GameUI_Confirm.Ins.clickCancelCallBack -= CancelCompose;
        // The stack is reloaded from GameCrystal by id, so the count includes the materials just
        // used.
        mCrystalData = GameCrystal.Instance.datas[mCrystalData.id];
        // If enough remain for another try, the stone selection resets to 0 and the window
        // redraws. If not, a message appears and Back closes the window.
        if (mCrystalData.count >= ClientCrystal.Instance.GetSynthesisCtrl(mCrystalData.id).count)
        {
            for (int i = 0; i < mItemIcon.Length; ++i)
            {
                mItemIcon[i].gameObject.SetActive(true);
                mItemLvel[i].gameObject.SetActive(true);
            }
            UseZhuFuCount = 0;
            InitGameData();
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10199));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            GameUI_Confirm.Ins.clickConfirmCallBack += Back;
        }
        // Cleared in both branches, so Compose works again.
        isComposing = false;
    }
    /// <summary>
    /// 合成失敗確認
    /// </summary>
    public void Back()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= Back;
        ClickClose();
    }
    /// <summary>
    /// 合成失敗拒絕
    /// </summary>
    public void CancelCompose()
    {
        isComposing = false;
        GameUI_Confirm.Ins.clickConfirmCallBack -= GoCompose;
        GameUI_Confirm.Ins.clickCancelCallBack -= CancelCompose;
        ClickClose();
    }

    //购买祝福石
    public void Buy()
    {
        Game_Con_BuyItem.Ins.SetData(zhufushi);
        Game_Con_BuyItem.Ins.InstanceUIObj();
    }
    public  void BuyItemOkCallBack(string flag)
    {
        // The flag argument is not used; the owned count is re-read and the selection stays as it
        // was.
        zhufuCount = GameItemData.Instance.GetItemCount(zhufushi);
        mStoneCount.text = "選擇使用" + UseZhuFuCount.ToString()+"(" + zhufuCount + ")個祝福石";
    }

    float detal = 0f;
    bool isAnimaStart = false;
    /// <summary>
    /// detal only accumulates while the effect runs, and it is reset to 0 before AnimaOver, so the
    /// next success times from 0.
    /// </summary>
    void Update()
    {
        if (isAnimaStart)
        {
            detal += Time.deltaTime;
            if (detal > 1.5f)
            {
                isAnimaStart = false;
                detal = 0f;
                AnimaOver();
            }
        }
    }

    
}
