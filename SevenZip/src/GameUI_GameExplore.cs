/*
 * Runs one exploration round through several chained callbacks. A click checks the remaining
 * count, the cooldown and the bag capacity, records the player's level and asks ServerExplore to
 * explore. The server reply only stores the result and starts the town character moving. When that
 * move ends, the labels are refreshed, drop rows are built and the drop panel and crit effects
 * play, and an automatic next click may be scheduled. A separate path buys crit upgrades with gems
 * and drives a recovery countdown. Callbacks are registered in Awake before Init and removed in
 * CloseUI, which also destroys the screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameUI_GameExplore : GameUI {

    #region=========== const Data ============
    /// <summary>
    /// Crit percent gained per upgrade step; the shown rate is ONECRIT plus ONECRIT per upgrade, so
    /// critCount 3 gives 5 + 15 = 20%.
    /// </summary>
    private const int ONECRIT = 5;
    #endregion
    /// <summary>
    /// Set in Awake, so it refers to the most recently awoken instance.
    /// </summary>
    public static GameUI_GameExplore Ins;
    /// <summary>
    /// Seconds of click cooldown counted from the end of each round; auto explore waits this plus
    /// 0.1 s.
    /// </summary>
    public float exploreDistance = 0.5f;
    public GameObject root;
    public TweenPosition Tp_UpMove;
    public TweenScale Ts_Scale;
    public TweenAlpha Ta_Alpha;
    public Transform RotateExplore;
    public Transform RotateExplore2;
    public TweenScaleEx Ts_FontExplore;
    public TweenScaleEx Ts_FontCrit;
    public TweenPosition Tp_DropPlanePos;
    public TweenAlpha Ta_DropPlaneAlpha;
    public UILabel Label_CritUseGem;
    public UILabel Label_CritValue;
    public UILabel Label_ExploreValue;
    public GameUI_Ctrl_ExploreDrop Drop_Exp;
    public GameUI_Ctrl_ExploreDrop Drop_YinBi;
    public GameUI_Ctrl_ExploreDrop Drop_ExploreCount;
    public GameObject Prefab_DropIteam;
    public UILabel Label_Time;
    public GameObject TimeRoot;
    public UISlider CritSlider;
    public Transform BG_NextAddCrit;
    public GameObject Root_AddCrit;
    public TweenScale Font_ExploreCrit;
    public TweenScale Font_CritAward;
    public GameObject bt_AutoExplore;
    public UICheckbox autoExplore_CheckBox;//是否自动探险
    public GameUI_Ctrl_Explore_Friend explore_Friend;//好友信息

    /// <summary>
    /// Holds only the drop rows instantiated from Prefab_DropIteam; the fixed Exp, gold and count
    /// rows are not in it, so ClearDrop never destroys them.
    /// </summary>
    private List<GameUI_Ctrl_ExploreDrop> List_Iteam;

    /// <summary>
    /// True from a successful explore click until the town move finishes; it blocks further clicks.
    /// </summary>
    private bool isPlay;
    private bool play;
    private int vipCritCount;//vip暴击极值
    private int critCount;//暴击次数
    private int critMaxCount;//最大暴击次数
    private int critUseGem;//当前暴击需要钻石

    private bool vipIsMax;//是否为满级VIP 
    private bool canClickCrit = true;//是否可以点击探险支援、 没有次数、当满足VIP等级后等于FALSE
    private bool canExplore = true;//是否可点击探险 没有次数后等于FALSE

    private int exploreCount;//探险次数
    private int tempPlayLevel;//缓存玩家等级
    /// <summary>
    /// Absolute Time.time before which explore clicks are ignored.
    /// </summary>
    private float ExploreClickTime;//记录探险CD

    /// <summary>
    /// Set by ClickBtExplore to 2 for a full equipment bag and 3 for a full card bag; a full item
    /// bag leaves it at 0. HandleclickConfirmCallBack uses it to pick which bag to open.
    /// </summary>
    private int type;//奖励不足提示类型
    /// <summary>
    /// True while HandleuiCloseCallBack is subscribed to bagResolveOverCallBack, so UnitCallBack
    /// removes it only in that case.
    /// </summary>
    private bool isAddUICloseCallBack;

    /// <summary>
    /// The four explore results below are written by ExploreOKCallBack and read only after the town
    /// move ends.
    /// </summary>
    private bool exploreTrigger;//是否触发神明	
    private bool exploreIsBegin;//是否开始战斗	
    private bool exploreWasCrit;//是否暴击	
    private List<DropCtrl> exploreDrop;//掉落内容集合

    private System.TimeSpan NowTime;


    #region===================== Base  ==========================


    /// <summary>
    /// Drops references, empties the row list without destroying its objects, and clears the icon
    /// collection held by the HxIO singleton.
    /// </summary>
    void OnDestroy()
    {
        this.RotateExplore = null;
        this.RotateExplore2 = null;
        this.Ta_DropPlaneAlpha = null;
        this.CritSlider = null;
        this.BG_NextAddCrit = null;
        this.explore_Friend = null;
        List_Iteam.Clear();
        autoExplore_CheckBox = null;
        bt_AutoExplore = null;
        HxSingleton<HxIO>.Ins.ICON.Clear();
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    /// <summary>
    /// Steps run in this order: base close, move the player near the explore point, unregister
    /// callbacks, restore the player info panel and close the town object. Only then is this object
    /// destroyed and unused assets unloaded. Unregistering before Destroy keeps server replies from
    /// reaching a destroyed screen.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);    
        if (PlayerMoveCtrl.instance != null)
        {
            PlayerMoveCtrl.instance.SetPlayerPosNearExplore();
        }
        UnitCallBack();
        GameUI_Ctrl_PlayerInfo.Ins.UpBack();
        CityExploreController.Ins.CloseOBJ();
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Fills the crit and explore labels from values already cached on ServerExplore, then requests
    /// a fresh count whose reply arrives in FreshOKCallBack.
    /// </summary>
    public override void Init()
    {
        base.Init();
        List_Iteam = new List<GameUI_Ctrl_ExploreDrop>();
        Ta_Alpha.gameObject.SetActive(false);
        TimeRoot.SetActive(false);
        SetBtCritInfo();
        SetBtExploreInfo();
        FreshExploreCount();     
        GameUI_Ctrl_PlayerInfo.Ins.UpForward();
        // The auto-explore button's collider is disabled at VIP level 3 and above and enabled
        // below it.
        if (GamePlayer.Instance.data.vipLevel >= 3)
        {
            bt_AutoExplore.collider.enabled = false;
        }
        else
        {
            bt_AutoExplore.collider.enabled = true;
        }
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
        ServerExplore.Instance.exploreOKCallBack += ExploreOKCallBack;
        ServerExplore.Instance.freshExploreOKCallBack += FreshOKCallBack;
        ServerExplore.Instance.upgradeExploreCriticalOKCallBack += UpgradeCritOKCallBack;
        GameUI_CallBack.Instance.cityExploreMoveOverCallBack += HandlecityExploreMoveOverCallBack;
        GameUI_CallBack.Instance.gameUIAppearCallBack += HandlegameUIAppearCallBack;
        GameUI_CallBack.Instance.gameUIHideCallBack += HandlegameUIHideCallBack;
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
        ServerExplore.Instance.exploreOKCallBack -= ExploreOKCallBack;
        ServerExplore.Instance.freshExploreOKCallBack -= FreshOKCallBack;
        ServerExplore.Instance.upgradeExploreCriticalOKCallBack -= UpgradeCritOKCallBack;
        GameUI_CallBack.Instance.cityExploreMoveOverCallBack -= HandlecityExploreMoveOverCallBack;
        if (isAddUICloseCallBack)
        {
            GameUI_CallBack.Instance.bagResolveOverCallBack -= HandleuiCloseCallBack;
        }      
        GameUI_CallBack.Instance.gameUIAppearCallBack -= HandlegameUIAppearCallBack;
        GameUI_CallBack.Instance.gameUIHideCallBack -= HandlegameUIHideCallBack;
    }

    #endregion
    #region =================== UI操作 ========================
    /// <summary>
    /// InitCallBack must run before Init, because Init sends a refresh request whose reply goes to
    /// FreshOKCallBack. vipIsMax must be set before Init because SetBtCritInfo reads it; only VIP
    /// level 10 counts as max.
    /// </summary>
    void Awake()
    {
        Ins = this;
        InitCallBack();
        if(GamePlayer.Instance.data.vipLevel == 10)
        {
            vipIsMax = true;
        }
        Init();
        PlayerUIAnimation(); 
        CityExploreController.Ins.OpenOBJ();
    }

    private void Close()
    {
        CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// 展示UI的入场动画
    /// </summary>
    private void Play()
    {

        // Cleared again by ScaleOver once the scale tween finishes.
        play = true;
        TweenReset();
        Ts_Scale.Play(true);
        Tp_UpMove.Play(true);

        RotateExplore.localRotation = Quaternion.identity;
        RotateExplore2.localRotation = Quaternion.identity;
        // Both rotors start from identity and turn linearly to -180 degrees on local z over 0.5 s.
        iTween.RotateTo(RotateExplore.gameObject, iTween.Hash("z", -180, "islocal", true, "time", 0.5f,
            "easetype", iTween.EaseType.linear));
        iTween.RotateTo(RotateExplore2.gameObject, iTween.Hash("z", -180, "islocal", true, "time", 0.5f,
            "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// 归位所有动画Tween
    /// </summary>
    private void TweenReset()
    {
        Ts_Scale.transform.localScale = Vector3.one;
        Ts_Scale.Reset();
        Tp_UpMove.Reset();
        Tp_UpMove.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Toggle动画完毕回调函数
    /// </summary>
    void ScaleOver()
    {
        // After the scale tween ends, the alpha element is reset, shown and faded in.
        Ta_Alpha.Reset();
        Ta_Alpha.gameObject.SetActive(true);
        Ta_Alpha.Play(true);
        play = false;
        Ts_Scale.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 清空初始化探险掉落物
    /// </summary>
    private void ClearDrop()
    {
        if (List_Iteam.Count != 0)
        {
            foreach (GameUI_Ctrl_ExploreDrop iteam in List_Iteam)
            {
                Destroy(iteam.gameObject);
            }
            List_Iteam.Clear();
        }
    }

    /// <summary>
    /// 通过服务器传入的数据展示掉落物并播放动画
    /// </summary>
    /// <param name="wasCrit"></param>
    private void DropDisplay(bool wasCrit)
    {
        // Resets the panel to its start position at full opacity and disables the alpha tween so
        // the panel stays visible until DropPlaneDisplayOver starts the fade. Crit labels are
        // hidden and come back only when wasCrit is true.
        Tp_DropPlanePos.gameObject.SetActive(true);
        Tp_DropPlanePos.Reset();
        Tp_DropPlanePos.transform.localPosition = Tp_DropPlanePos.from;
        Ta_DropPlaneAlpha.GetComponent<UIPanel>().alpha = 1.0f;
        Tp_DropPlanePos.Play(true);
        Ta_DropPlaneAlpha.enabled = false;
        Font_CritAward.gameObject.SetActive(false);
        Font_ExploreCrit.gameObject.SetActive(false);

        if (wasCrit)
        {
            StartCoroutine(PlayCritEff());
        }
    }

    /// <summary>
    /// 播放暴击效果
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayCritEff()
    {
        // The award label scales in at once and the explore crit label follows 0.2 s later.
        Font_CritAward.transform.localScale = Font_CritAward.from;
        Font_CritAward.Reset();
        Font_CritAward.Play(true);
        Font_CritAward.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);

        Font_ExploreCrit.transform.localScale = Font_ExploreCrit.from;
        Font_ExploreCrit.Reset();
        Font_ExploreCrit.Play(true);
        Font_ExploreCrit.gameObject.SetActive(true);
    }

    /// <summary>
    /// 当DropPlane动画播放完毕后再播放透明动画
    /// </summary>
    void DropPlaneDisplayOver()
    {
        // Opacity is forced back to 1 before the fade so the fade always starts from fully
        // visible.
        Ta_DropPlaneAlpha.Reset();
        Ta_DropPlaneAlpha.GetComponent<UIPanel>().alpha = 1.0f;
        Ta_DropPlaneAlpha.Play(true);
    }

    /// <summary>
    /// 透明动画完毕后回调函数
    /// </summary>
    void AlphaDropPaneOver()
    {
        // Hides the panel and both crit labels once the fade ends, leaving them ready for
        // DropDisplay.
        Tp_DropPlanePos.gameObject.SetActive(false);
        Font_CritAward.gameObject.SetActive(false);
        Font_ExploreCrit.gameObject.SetActive(false);
    }

    /// <summary>
    /// 播放探险次数剩余文本缩放动画
    /// </summary>
    private void ExploreFontPlay()
    {
        Ts_FontExplore.Reset();
        Ts_FontExplore.Play(true);
    }

    /// <summary>
    /// 播放探险暴击剩余文本缩放动画
    /// </summary>
    private void CritFontPlay()
    {
        Ts_FontCrit.Reset();
        Ts_FontCrit.Play(true);
    }
    #endregion
    #region ===================暴击BT UI操作========================

    /// <summary>
    /// 设置暴击的UI展示
    /// </summary>
    private void SetBtCritInfo()
    {
        // Max-VIP players are limited by maxCritCount and other players by VipMaxCritCount;
        // reaching the relevant limit sets canClickCrit to false.
        critMaxCount = ServerExplore.Instance.maxCritCount;
        vipCritCount = ServerExplore.Instance.VipMaxCritCount ;
        critCount = ServerExplore.Instance.critCount;

        if (vipIsMax)
        {
            if (critCount >= critMaxCount)
            {
                canClickCrit = false;
            }
            else
            {
                canClickCrit = true;
            }
        }
        else
        {
            if(critCount >= vipCritCount)
            {
                canClickCrit = false;
            }
            else
            {
                canClickCrit = true;
            }

        }

        //转换数据 给UI
        if(critCount == critMaxCount)
        {
            Label_CritUseGem.text = "Crit full";
        }
        else
        {
            critUseGem = ClientExploreCritData.Instance.GetExploreCritGemsCount(critCount);
            if(critUseGem == -1)
            {
                Debug.LogError("Crit error," + critCount);
            }
            Label_CritUseGem.text = critUseGem.ToString();
        }

        // For critCount 3 the label reads "20%" and the slider value is 0.2.
        Label_CritValue.text = (ONECRIT + ONECRIT * critCount).ToString() + "%";
        CritSlider.sliderValue = ((float)ONECRIT + (float)ONECRIT * (float)critCount) / (float)100;

        if (critCount == critMaxCount)
        {
            // At max both the next-step bar and the add-crit root are hidden; the else branch only
            // resizes the bar.
            BG_NextAddCrit.gameObject.SetActive(false);
            Root_AddCrit.SetActive(false);
        }
        else
        {
            // The bar height previews the rate after one more step (+0.05) scaled by 252, so for
            // critCount 3 it is (0.2 + 0.05) * 252 = 63.
            Vector3 tempVec = BG_NextAddCrit.localScale;
            tempVec.y = (CritSlider.sliderValue + 0.05f) * 252;
            BG_NextAddCrit.localScale = tempVec;
        }

    }

    #endregion
    #region ================== 探险BT UI操作 ==========================

    /// <summary>
    /// 设置探险的UI展示
    /// </summary>
    private void SetBtExploreInfo()
    {
        // A count of exactly 0 disables explore clicks; any other value enables them.
        exploreCount = ServerExplore.Instance.ExploreResidue;
        if(exploreCount == 0)
        {
            canExplore = false;
        }
        else
        {
            canExplore = true;
        }

        Label_ExploreValue.text = exploreCount.ToString();
    }
    #endregion
    #region ================UI掉落物展示操作 ==============================

    /// <summary>
    /// 展示物品掉落的UI
    /// 先判断有无暴击次数掉落 再实例化和别的物品得掉落UI
    /// </summary>
    /// <param name="trigger"></param>
    /// <param name="drop"></param>
    private void SetDropUIInfo(bool trigger, List<DropCtrl> drop)
    {
        // Rows stack downward 70 units apart. With trigger, the count row sits at y=0 and the next
        // row starts at -70; otherwise the next row starts at 0. Example: trigger, then gold, then
        // a card puts them at 0, -70 and -140.
        float high = -70.0f;
        //先判断有无暴击次数  
        if (trigger)
        {
            // Shows one extra explore count as the first row.
            Drop_ExploreCount.InitData(1, "dropCount");
            Drop_ExploreCount.gameObject.SetActive(true);

            high = -70.0f;
            Drop_ExploreCount.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        }
        else
        {
            Drop_ExploreCount.gameObject.SetActive(false);
            high = 0.0f;
        }

        // The gold row stays hidden unless a GOLD drop turns it on below.
        Drop_YinBi.gameObject.SetActive(false);

        //遍历奖励列表
        bool merged;	//记录已经生成的物品
        // A drop whose id matches an instantiated row only adds its count to that row. EXP and
        // GOLD rows are not in List_Iteam, so they are never matched here.
        foreach (DropCtrl drops in drop)
        {
            merged = false;
            //当生成的物品列表不为空时，遍历列表，初始化已经生成了的物品
            foreach (GameUI_Ctrl_ExploreDrop UI_iteam in List_Iteam)
            {
                if (UI_iteam.id.Equals(drops.id))
                {
                    merged = true;
                    UI_iteam.AddCount(drops.count);
                    break;
                }
            }
            if (merged)
            {
                continue;
            }

            DropType type = (DropType)drops.type;
            switch (type)
            {
                // The Exp row is filled but neither activated nor positioned, so it takes no slot
                // in the stack.
                case DropType.EXP:  //经验
                    Drop_Exp.InitData(drops.count, "Exp");
                    break;
                case DropType.GOLD: //金币
                    Drop_YinBi.InitData(drops.count, "Gold");
                    Drop_YinBi.gameObject.SetActive(true);
                    Drop_YinBi.transform.localPosition = new Vector3(0.0f, high, 0.0f);
                    high -= 70.0f;
                    break;
                default:
                    // Setting transform.parent keeps the world transform, so local scale is reset
                    // to one after reparenting.
                    GameObject obj = Instantiate(Prefab_DropIteam) as GameObject;
                    obj.transform.parent = Drop_Exp.transform.parent;
                    obj.transform.localPosition = new Vector3(0.0f, high, 0.0f);
                    high -= 70.0f;
                    obj.transform.localScale = Vector3.one;
                    obj.SetActive(true);
                    GameUI_Ctrl_ExploreDrop dropItem = obj.GetComponent<GameUI_Ctrl_ExploreDrop>();
                    dropItem.InitData(drops.count, drops.id);
                    dropItem.SetIcon(GetDropIcon(type, drops.id));
                    // Names come from the client tables by type. Cards also get a "Q_Lv" + quality
                    // background and skills a "Q_" + quality one. The dictionary indexers throw if
                    // the id is missing.
                    switch (type)
                    {
                        case DropType.CARD:
                            dropItem.SetName(ClientCardData.Instance.dic[drops.id].name);
                            dropItem.SetPetBG(HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + ClientCardData.Instance.dic[drops.id].quality));
                            break;
                        case DropType.SKILL:
                            dropItem.SetName(ClientSkillData.Instance.dic[drops.id].name);
                            dropItem.SetSkillBG(HxSingleton<HxIO>.Ins.LoadSkill("Q_" + ClientSkillData.Instance.dic[drops.id].quality));
                            break;
                        case DropType.EQUIP:
                            dropItem.SetName(ClientEquipment.Instance.dic[drops.id].name);
                            break;
                        //物品
                        case DropType.ITEM:
                            dropItem.SetName(ClientItemData.Instance.datas[drops.id].name);
                            break;
                        default:
                            break;
                    }
                    // Listing the row lets later drops with the same id merge into it and lets
                    // ClearDrop destroy it.
                    List_Iteam.Add(dropItem);
                    break;
            }
        }
    }

    /// <summary>
    /// 获得物品对应携带的Icon
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    Texture GetDropIcon(DropType type, string id)
    {
        // Returns null for any type other than CARD, EQUIP, SKILL or ITEM.
        Texture icon = null;
        switch (type)
        {
            case DropType.CARD:
                icon = HxSingleton<HxIO>.Ins.LoadPetIcon(ClientCardData.Instance.GetClientCardCtrl(id).icon);
                break;
            case DropType.EQUIP:
                icon = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipment.Instance.GetEquipCtrl(id).icon);
                break;
            case DropType.SKILL:
                icon = HxSingleton<HxIO>.Ins.LoadSkill(ClientSkillData.Instance.GetClientSkillCtrl(id).icon);
                break;
            case DropType.ITEM:
                icon = HxSingleton<HxIO>.Ins.LoadItem(ClientItemData.Instance.GetClientItemCtrl(id).icon);
                break;
            default:
                break;
        }
        return icon;
    }

    #endregion

    /// <summary>
    /// 探险按钮点击
    /// </summary>
    void ClickBtExplore()
    {
        // Gates are checked in order: remaining count, cooldown and in-progress flag, then the
        // equipment, card and item bags. The first full bag opens its FastTurn prompt and aborts
        // the click.
        if (!canExplore)
        {
            return;
        }
        //时间CD限制
        if (ExploreClickTime > Time.time || isPlay) return;
        type = 0;
        //装备背包
        if (GameEquipment.Instance.EquipmentFull())
        {
            GameUI_Con_Other_FastTurn.type = FastTurnType.EquipmentFull; GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
            type = 2;
            return;
        }

        //卡牌背包
        if (GameCards.Instance.BagFull())
        {
            GameUI_Con_Other_FastTurn.type = FastTurnType.CardFull; GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
            type = 3;
            return;
        }

        //物品背包
        if (GameItemData.Instance.beBagFull())
        {
            GameUI_Con_Other_FastTurn.type = FastTurnType.ItemFull; GameUI_Con_Other_FastTurn.Ins.InstanceUIObj();
            return;
        }

        // From here the round is locked until HandlecityExploreMoveOverCallBack clears isPlay and
        // disables uiCtrl's collider again.
        isPlay = true;
        uiCtrl.collider.enabled = true;
        ClearDrop();
        // Compared after the move: the god screen opens only if the level is unchanged and
        // ServerInfect reports a trigger.
        tempPlayLevel = GamePlayer.Instance.data.playerLevel;
        ServerExplore.Instance.DoExplore();
    }

    #region=============== UI传递回调 ==============================
    void HandlegameUIHideCallBack()
    {
        // The hide event closes and destroys this screen instead of just hiding it.
        CloseUI(GameUIType.NONE);
    }

    void HandlegameUIAppearCallBack()
    {
        AppearUI();
    }

    /// <summary>
    /// 处理点击取消回调函数 
    /// </summary>
    void HandleclickCancelCallBack()
    {
        // Both confirm handlers remove both subscriptions, so whichever answer comes first
        // detaches the pair.
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
    }
    
    void HandleclickConfirmCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;

        // Only types 2 and 3 open a bag and wait for bagResolveOverCallBack; the screen is hidden
        // in every case.
        if(type == 2)
        {
            //打开装备背包
            GameUI_Con_Bag_Equipment.Ins.InstanceUIObj();
            GameUI_CallBack.Instance.bagResolveOverCallBack += HandleuiCloseCallBack;
            isAddUICloseCallBack = true;
        }
        else if (type == 3)
        {
            //卡牌背包
            GameUI_Con_Bag_Pet.Ins.InstanceUIObj();
            GameUI_CallBack.Instance.bagResolveOverCallBack += HandleuiCloseCallBack;
            isAddUICloseCallBack = true;
        }

        HideUI();
    }

    /// <summary>  
    /// 处理关闭背包回调方法
    /// </summary>
    void HandleuiCloseCallBack()
    {
        // One-shot: it unsubscribes itself and clears the flag before showing the screen again.
        GameUI_CallBack.Instance.bagResolveOverCallBack -= HandleuiCloseCallBack;
        isAddUICloseCallBack = false;
        AppearUI();
    }
    #endregion
    #region ========================UI显示隐藏 ================================
    public override void HideUI()
    {
        base.HideUI();
        // Hides the town object and restores the player info panel along with the root.
        root.SetActive(false);
        CityExploreController.Ins.HideOBJ();
        GameUI_Ctrl_PlayerInfo.Ins.UpBack();
    }

    public override void AppearUI()
    {
        base.AppearUI();
        // Acting only when the root is inactive keeps repeated calls from running AppearOBJ and
        // UpForward twice.
        if (!root.activeSelf)
        {
            root.SetActive(true);
            CityExploreController.Ins.AppearOBJ();
            GameUI_Ctrl_PlayerInfo.Ins.UpForward();
        }
    }



    #endregion
    #region ==================== BT按钮点击响应 ============================

    #region==================提升暴击BT ==============================
    private void OpenGemsConfirm()
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER
            , ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_171));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }

    private void OpenVipUpConfirm()
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER
            , ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_172));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }

    /// <summary>
    /// 点击提升暴击BT
    /// </summary>
    void ClickBtUpgradeCrit()
    {

        //判断有无次数提升到最大，无限制暴击次数提升到最大，则弹出VIP提示窗
        if (!canClickCrit)
        {
            // At the limit, a non-max VIP is offered the VIP upgrade prompt and a max VIP gets no
            // response.
            if (!vipIsMax)
            {
                OpenVipUpConfirm();
            }
            else
            {
                //已经达到最大，屏蔽
            }
            return;
        }
        //判断是否足够钻石
        if (!GamePlayer.Instance.JudgeEnoughGems(critUseGem))
        {
            OpenGemsConfirm();
            return;
        }
        ServerExplore.Instance.DoUpgradeExploreCritical();
    }
    #endregion

    #region ===============探险刷新按钮BT ================
    /// <summary>
    /// 点击探险刷新按钮
    /// </summary>
    void FreshExploreCount()
    {
        // Also called when the countdown ends; the reply arrives in FreshOKCallBack.
        tempPlayLevel = GamePlayer.Instance.data.playerLevel;
        ServerExplore.Instance.DoFreshExplore();
    }

    #endregion

    #region ======================Server 返回的回调函数 =====================
    /// <summary>
    /// 之前是直接刷新UI 添加了城镇探险操作后，将探险的UI刷新转移到了CityExploreMoveOverCallBack中
    /// 这样保证了，当第一次加载的时候，不会看到不一样的地方
    /// 而在点击探险的时候，创建人物模型跑的时候，将传入的参数用优先级队列的方式进行了封装
    /// </summary>
    /// <param name="trigger"></param>
    /// <param name="isBegin"></param>
    /// <param name="wasCrit"></param>
    /// <param name="drop"></param>
    public void ExploreOKCallBack(bool trigger, bool isBegin, bool wasCrit, List<DropCtrl> drop)
    {
        //保存传过来的参数
        this.exploreTrigger = trigger;
        // These fields are held until the character move started below finishes and
        // HandlecityExploreMoveOverCallBack reads them.
        this.exploreIsBegin = isBegin;
        this.exploreWasCrit = wasCrit;
        this.exploreDrop = drop;

        //控制人物GameObject的移动
        CityExploreController.Ins.DoExplore();
    }

    /// <summary>
    /// 城镇模型获得UI点击请求，再次赋值对象，并运动
    /// </summary>
    void HandlecityExploreMoveOverCallBack()
    {
        // The cooldown starts when the move ends, so with exploreDistance 0.5 the next click is
        // accepted 0.5 s later.
        ExploreClickTime = Time.time + exploreDistance;
        isPlay = false;
        uiCtrl.collider.enabled = false;
        // A god trigger closes this screen and skips the whole drop display.
        if (tempPlayLevel == GamePlayer.Instance.data.playerLevel && ServerInfect.Instance.Trigger)
        {
            //触发神明
            CloseUI(GameUIType.NONE);
            GameUI_Con_GodTrigger.Ins.InstanceUIObj();
        }
        else
        {
            SetBtExploreInfo();
            ExploreFontPlay();
            SetDropUIInfo(exploreTrigger, exploreDrop);
            DropDisplay(exploreWasCrit);

            // isBegin starts the recovery countdown shown in TimeRoot.
            if (exploreIsBegin)
            {
                TimeRoot.SetActive(true);
                StartCoroutine(TimeCountDown());
            }

            // Friend info takes priority: when present, its panel opens after 0.2 s and no
            // automatic click is scheduled.
            if (ServerExplore.Instance.explore_Friend != null)
            {
                explore_Friend.Init(ServerExplore.Instance.explore_Friend);
                Invoke("OpenExploreFriend", 0.2f);
            }
            else if (autoExplore_CheckBox.isChecked)
            {
                // The extra 0.1 s makes the automatic click land after the cooldown set above, 0.6
                // s against 0.5 s with the defaults.
                Invoke("ClickBtExplore", exploreDistance + 0.1f);
            }
        }

    }


    //打开好友对话框
    public void OpenExploreFriend()
    {
        // Called by name through Invoke from HandlecityExploreMoveOverCallBack.
        explore_Friend.gameObject.SetActive(true);
    }

    /// <summary>
    /// 提升暴击 Server回调FUNC
    /// </summary>
    public void UpgradeCritOKCallBack()
    {
        // Re-reads the crit counts, limit and next cost from the server, then animates the crit
        // label.
        SetBtCritInfo();
        CritFontPlay();
    }

    /// <summary>
    /// 刷新探险 Server回调FUNC
    /// </summary>
    public void FreshOKCallBack()
    {
        SetBtExploreInfo();
        ExploreFontPlay();

        //当没有关卡限制的时候 直接隐藏，不显示探险次数
        if(!PELTERIA_Helper.JudgeCanExplore())
        {
            TimeRoot.SetActive(false);
            return;
        }

        //每10分钟恢复一条探险次数，倒计时
        NowTime = ServerExplore.Instance.nowCdTime;
        // A countdown runs only while the server's remaining cooldown is positive.
        if (NowTime.Ticks > 0)
        {
            TimeRoot.SetActive(true);
            StartCoroutine(TimeCountDown());
        }
        else
        {
            TimeRoot.SetActive(false);
        }
    }

    IEnumerator TimeCountDown()
    {
        // Polls ServerExplore.nowCdTime once per second and stops only once that value goes
        // negative.
        while (ServerExplore.Instance.nowCdTime.TotalSeconds >= 0)
        {
            SetUITime(ServerExplore.Instance.nowCdTime);
            yield return new WaitForSeconds(1);
        }
        // Any count other than 30 triggers a refresh, whose reply can start another countdown; at
        // 30 the timer is hidden.
        if (ServerExplore.Instance.ExploreResidue != 30)
        {
            FreshExploreCount();
        }
        else
        {
            TimeRoot.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新倒计时UI
    /// </summary>
    /// <param name="time"></param>
    void SetUITime(System.TimeSpan time)
    {
        // Only the minute and second parts are shown, zero-padded: 4 min 7 s gives "04:07", and
        // any hours are dropped.
        int min = time.Minutes;
        int sec = time.Seconds;
        Label_Time.text = string.Format("{0:D2}:{1:D2}", min, sec);
    }
    #endregion
    #endregion

    void ClickDisplayTooltip()
    {
        // Shows an informational confirm of type SHOW with text LANG_173.
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW
            , ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_173));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }
}
