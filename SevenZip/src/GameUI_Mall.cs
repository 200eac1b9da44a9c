/*
 * Runs the shop screen: it switches between four tabs (pet draws, treasure box, items and gift
 * packs), each driven by its own controller, and reacts to draw and purchase results. On open, the
 * tab stored by Open is shown after a delay of ctrlAppearTime through Unity's Invoke by method
 * name. Results come back through the events hooked in InitCallBack and unhooked in UnitCallBack.
 * Each result loads a fresh effect prefab that replaces the previous one, and the mall may hide
 * itself while the effect plays. Closing releases sprites and controllers, destroys the current
 * draw effect and then destroys this object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Mall : GameUI
{
    /// <summary>
    /// Assigned in Awake to the most recently awakened mall; the pet draw handler also reaches the
    /// pet controller through a static instance.
    /// </summary>
    public static GameUI_Mall instance;
    /// <summary>
    /// Turned on in Awake only when PELTERIA_Helper.GetVipLock() returns true.
    /// </summary>
    public GameObject vip_Root;     //vip 类型总开关

    public GameUI_Ctrl_MallPet petCtrl;     //抽Pet控制器
    public GameUI_Ctrl_MallBOX boxCtrl;     //抽Box控制器
    public GameUI_Ctrl_MallDaoJu daojuCtrl; //道具控制器
    public GameUI_Ctrl_MallLiBao libaoCtrl; //礼包控制器
    /// <summary>
    /// Parallel to titleFontSprites and indexed by tab: SetPet uses 0, SetBOX 1, SetDaoJu 2,
    /// SetLiBao 3, so both arrays need at least four entries.
    /// </summary>
    public UISprite[] titleBgSprites;                           //标题背景
    public UISprite[] titleFontSprites;                         //标题字体
    /// <summary>
    /// Rewritten by SetGemsInfo after every tab switch and every draw or purchase result.
    /// </summary>
    public UILabel leftGemsLabel;                               //剩余钻石数量

    public Transform mallEffectParentTr;                        //抽卡动画父节点
    /// <summary>
    /// Set by SkillPanelGacha to the value passed to GachaSkill; button value 1 is stored as 7.
    /// </summary>
    public int preSkillGachaIndex;                              //抽技能buff的方法,0.1.2.3
    /// <summary>
    /// Parsed from the clicked button's name and kept until the confirm handler runs, since that
    /// handler takes no argument.
    /// </summary>
    public GachaType prePetGachaType;                           //抽宠物的方法

    /// <summary>
    /// SetLiBao hides it, and its dialogSuccess tween is played after a gift pack purchase.
    /// </summary>
    public GameUI_Ctrl_MallBuySuccessDialog libaoDialog;        //购买道具、购买礼包的面板
    /// <summary>
    /// Hidden each time SetDaoJu runs.
    /// </summary>
    public GameUI_Ctrl_MallBuySuccessDialog daojuDialog;        //购买道具、购买礼包的面板
    /// <summary>
    /// Shown by LiBaoPanelView together with viewBoxCollider, and hidden again by SetLiBao.
    /// </summary>
    public GameUI_Ctrl_MallLiBaoViewManager viewManager;        //预览宝箱的面板
    public GameObject viewBoxCollider;                          //预览宝箱的面板收集者

    public GameObject objPrefab;                                //存取动画的预制体
    private GameObject childObj;                                //获取奖励的动画             
    /// <summary>
    /// Current draw effect; GetGachaEffectIns destroys and replaces it, and CloseUI destroys it.
    /// </summary>
    public GameUI_Ctrl_MallEffect mallEffect;                   //动画父节点                    
    /// <summary>
    /// BuyItemOkCallBack writes its labels without a null check when the bought flag is an item id,
    /// so it must be set before such a purchase completes.
    /// </summary>
    public GameUI_Ctrl_MallDaoJuItem daoJuItem;                 //上一次购买的物品对象
    /// <summary>
    /// Current treasure hunt effect; GetHuntIns destroys and replaces it on each hunt result.
    /// </summary>
    public GameUI_Ctrl_MallBoxHuntEffect huntEffectIns;         //宝箱寻宝动画父节点                    

    /// <summary>
    /// Written by Open and read by the switch in OpenUI to pick the first tab.
    /// </summary>
    private GachaEffectType type;                               //界面跳转类型
    /// <summary>
    /// Each tab setter writes this; SetPet reads it to decide which tab to show instead when pets
    /// are still locked.
    /// </summary>
    public GachaEffectType preGachaEfType = GachaEffectType.HuntTreasureTen;    //进入商城时默认进入的抽卡类型

    /// <summary>
    /// Raised by mallEffect_buttonShowOkCallBack once the current effect reports its buttons as
    /// shown.
    /// </summary>
    public event EffectButtonOpenCallBack effectButtonOpenCallBack;

    #region 代理与委托
    /// <summary>
    /// Hides or shows the whole gift pack group once, when the object wakes, based on the VIP
    /// switch.
    /// </summary>
    private void Awake()
    {
        instance = this;

        //根据VIP开关控制礼包是否打开
        if (PELTERIA_Helper.GetVipLock())
            vip_Root.SetActive(true);
        else
            vip_Root.SetActive(false);
    }

    #endregion

    #region 释放
    /// <summary>
    /// Only daoJuItem and mallEffect are null-checked here; the sprite arrays, petCtrl, daojuCtrl,
    /// libaoCtrl and viewManager must all be assigned.
    /// </summary>
    public void Release()
    {
        GameTools.ReleaseUI(titleBgSprites);
        GameTools.ReleaseUI(titleFontSprites);


        petCtrl.Release();
        daojuCtrl.Release();
        libaoCtrl.Release();

        viewManager.Release();

        if (daoJuItem != null)
            daoJuItem.Release();

        if (mallEffect != null)
        {
            mallEffect.Release();
        }
    }

    #endregion

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The type must be stored before OpenUI runs, because OpenUI chooses the tab from this.type
    /// rather than from its argument.
    /// </summary>
    public void Open(GachaEffectType type)
    {
        this.type = type;
        OpenUI(GameUIType.NONE);
    }


    #region 开关界面
    /// <summary>
    /// The tab setters run after ctrlAppearTime rather than at once, so the opening animation
    /// starts first. Invoke finds them by name, so renaming SetPet, SetSkill, SetDaoJu, SetLiBao or
    /// SetBOX stops the tab from opening without a compile error. Types that reach the default case
    /// open no tab.
    /// </summary>
    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        gameObject.transform.GetChild(0).gameObject.SetActive(true);

        PlayerUIAnimation();
        switch (type)
        {
            // Pet has no body of its own and falls through to the PetTen case.
            case GachaEffectType.Pet:
            
            case GachaEffectType.PetTen:
               
                Invoke("SetPet", ctrlAppearTime);
                break;
            case GachaEffectType.SkillOnce:
            case GachaEffectType.SkillTen:
              
                Invoke("SetSkill", ctrlAppearTime);
                break;
            case GachaEffectType.DaoJu:
               
                Invoke("SetDaoJu", ctrlAppearTime);
                break;
            case GachaEffectType.LiBao:
               
                Invoke("SetLiBao", ctrlAppearTime);
                break;
            case GachaEffectType.HuntTreasureOnce:
            case GachaEffectType.HuntTreasureTen:
               
                Invoke("SetBOX", ctrlAppearTime);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The order matters: coroutines stop and atlases are freed before Release(). If a draw effect
    /// exists, the city camera control is turned back on and the effect is destroyed. The mall
    /// destroys itself last, so callers such as TurnToCharge must finish their own work after this
    /// call.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);

        petCtrl.StopCorou();

        GameTools.ReleaseAtlas(gameObject);
        Release();

        if (mallEffect != null)
        {
            
            // The city camera singleton may be absent, so it is checked before its control is
            // restored.
            if (CityCameraMoveCtrl.Ins != null)
            {
                CityCameraMoveCtrl.Ins.CityCameraControl(true);
            }

            GameTools.ReleaseAtlas(mallEffect.gameObject);

            Destroy(mallEffect.gameObject);
        }

        Destroy(gameObject);
    }
        
    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }


    /// <summary>
    /// AppearUI and HideUI switch the entire object, which is how the mall gets out of the way of
    /// effects and detail screens.
    /// </summary>
    public override void AppearUI()
    {
        base.AppearUI();
        gameObject.SetActive(true);
    }

    public override void HideUI()
    {
        base.HideUI();
        gameObject.SetActive(false);
    }

    #endregion

    #region 初始化回调

    /// <summary>
    /// Subscribes eight handlers. UnitCallBack removes the same eight, so any handler added here
    /// must also be removed there.
    /// </summary>
    public override void InitCallBack()
    {
        base.InitCallBack();

        GameGacha.Instance.gameGachaOKCallBack += PetGachaOKCallBack;
        GameGacha.Instance.gameGachaTenOkCallBack += PetTenGachaOkCallBack;
        GameGacha.Instance.gameGachaSkillOnceOkCallBack += SkillGachaOnceOkCallBack;
        GameGacha.Instance.gameGachaSkillTenOkCallBack += SkillGachaTenOkCallBack;
        GameMall.Instance.gameMallBuyItemOkCallBack += BuyItemOkCallBack;
        GameUI_CallBack.Instance.gameBuyItemCountDialogCloseCallBack += BuyItemCountDialogCloseCallBack;
        GameMall.Instance.gameMallHuntTreasureOnceCallBack += HandlegameMallHuntTreasureOnceCallBack;
        GameMall.Instance.gameMallHuntTreasureTenCallBack += HandlegameMallHuntTreasureTenCallBack;
    }

    private void HandlegameMallHuntTreasureOnceCallBack(List<GameDropCtrl> drops)
    {
        ShowHuntEffect(HuntTreasureType.ONCE, drops);
    }
    private void HandlegameMallHuntTreasureTenCallBack(List<GameDropCtrl> drops)
    {
        ShowHuntEffect(HuntTreasureType.TEN, drops);
    }

    /// <summary>
    /// Loads a new hunt effect, replacing any old one, starts it with the drops and then hides the
    /// mall.
    /// </summary>
    private void ShowHuntEffect(HuntTreasureType type, List<GameDropCtrl> drops)
    {
        huntEffectIns = GetHuntIns();
        huntEffectIns.gameObject.SetActive(true);
        huntEffectIns.Init(type, drops);
        HideUI();
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameGacha.Instance.gameGachaOKCallBack -= PetGachaOKCallBack;
        GameGacha.Instance.gameGachaTenOkCallBack -= PetTenGachaOkCallBack;
        GameGacha.Instance.gameGachaSkillOnceOkCallBack -= SkillGachaOnceOkCallBack;
        GameGacha.Instance.gameGachaSkillTenOkCallBack -= SkillGachaTenOkCallBack;
        GameMall.Instance.gameMallBuyItemOkCallBack -= BuyItemOkCallBack;
        GameUI_CallBack.Instance.gameBuyItemCountDialogCloseCallBack -= BuyItemCountDialogCloseCallBack;
        GameMall.Instance.gameMallHuntTreasureOnceCallBack -= HandlegameMallHuntTreasureOnceCallBack;
        GameMall.Instance.gameMallHuntTreasureTenCallBack -= HandlegameMallHuntTreasureTenCallBack;
    }
    public override void RefeashUI()
    {
        base.RefeashUI();
    }

    #endregion

    #region 方法

    /// <summary>
    /// 设置标题
    /// </summary>
    public void SetTitle(int index)
    {
        //刷新钻石数量
        SetGemsInfo();

        // The selected tab gets the "Choose" background at z 0 and the others get "Nor" at z 3.
        // Font sprite names are built from the index, so with index 2, tab 2 shows "mall2Click"
        // and tab 0 shows "mall0Not". The gem label is refreshed first.
        for (int i = 0; i < titleBgSprites.Length; i++)
        {
            Transform tr = titleBgSprites[i].transform;
            if (i == index)
            {
                titleBgSprites[i].spriteName = "Ctrl_All_BiaoQian_Choose";
                titleBgSprites[i].transform.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y, 0f);
                titleFontSprites[i].spriteName = "mall" + i + "Click";
            }
            else
            {
                titleBgSprites[i].spriteName = "Ctrl_All_BiaoQian_Nor";
                titleBgSprites[i].transform.localPosition = new Vector3(tr.localPosition.x, tr.localPosition.y, 3f);
                titleFontSprites[i].spriteName = "mall" + i + "Not";
            }
        }

        // With the VIP switch off, the gift tab at index 3 is hidden again after the loop has
        // styled it.
        if (!PELTERIA_Helper.GetVipLock())
            titleBgSprites[3].transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置钻石数量
    /// </summary>
    public void SetGemsInfo()
    {
        // Reads the gem count straight from the player data, so it shows whatever value that data
        // holds at call time.
        leftGemsLabel.text = GamePlayer.Instance.data.gem.ToString();
    }

    /// <summary>
    /// 转到充值
    /// </summary>
    public void TurnToCharge()
    {
        // The charge screen opens with the mall as its return target, and then the mall closes,
        // which destroys this object.
        GameUI_MainManager.uiManager.OpenChargeUIWithCallBack(GameUIType.MainMenu_Mall, 0);
        CloseUI(GameUIType.NONE);
    }


    /// <summary>
    /// The mall closes first, then the VIP screen is created.
    /// </summary>
    public void ViewVipPrivilege()
    {
        CloseUI(GameUIType.NONE);
        Game_Con_VIP.Ins.InstanceUIObj();
    }
    #endregion

    #region 界面切换

    #region 宠物界面
    /// <summary>
    /// 宠物界面
    /// </summary>
    public void SetPet()
    {

        // Below the mall's open level, the fallback depends on preGachaEfType. HuntTreasureOnce,
        // DaoJu and LiBao schedule that tab and still show the level tip. HuntTreasureTen
        // schedules SetBOX and returns with no tip. Any other value shows only the tip. With the
        // default HuntTreasureTen the box tab opens silently, but SetBOX then stores
        // HuntTreasureOnce, so a later locked SetPet shows the tip as well.
        int openLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Mall);

        if (GamePlayer.Instance.data.playerLevel < openLevel)
        {
            //未开启时，继续开启其他方法
            switch (preGachaEfType)
            {
                case GachaEffectType.HuntTreasureOnce:
                   
                    Invoke("SetBOX", ctrlAppearTime);
                    break;
                case GachaEffectType.DaoJu:
                   
                    Invoke("SetDaoJu", ctrlAppearTime);
                    break;
                case GachaEffectType.LiBao:

                    Invoke("SetLiBao", ctrlAppearTime);
                    break;
                case GachaEffectType.HuntTreasureTen:
                 
                    Invoke("SetBOX", ctrlAppearTime);
                    return;
            }

            // Every "X" in the language text is replaced by the level, so an open level of 10 puts
            // "10" in its place.
            string tip = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10136).Replace("X", openLevel.ToString());

            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, tip);
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

            return;
        }

        SetTitle(0);

        preGachaEfType = GachaEffectType.Pet;

        // Pet and box controllers are switched on their own objects, while the item and gift
        // controllers are switched through their parents; each tab setter uses this same pattern.
        petCtrl.gameObject.SetActive(true);
        daojuCtrl.transform.parent.gameObject.SetActive(false);
        libaoCtrl.transform.parent.gameObject.SetActive(false);
        boxCtrl.gameObject.SetActive(false);

        petCtrl.Init();
    }
    #endregion
    #region 宝箱界面
    /// <summary>
    /// 宝箱界面
    /// </summary>
    public void SetBOX()
    {
      
        SetTitle(1);
        // HuntTreasureOnce is stored even when the box tab was reached from HuntTreasureTen.
        preGachaEfType = GachaEffectType.HuntTreasureOnce;

        petCtrl.gameObject.SetActive(false);
        boxCtrl.gameObject.SetActive(true);
        boxCtrl.Init();
        daojuCtrl.transform.parent.gameObject.SetActive(false);
        libaoCtrl.transform.parent.gameObject.SetActive(false);

    }
    #endregion
    #region 道具界面
    /// <summary>
    /// 道具界面
    /// </summary>
    public void SetDaoJu()
    {
      
        SetTitle(2);
        preGachaEfType = GachaEffectType.DaoJu;

        daojuCtrl.transform.parent.gameObject.SetActive(true);
        petCtrl.gameObject.SetActive(false);
        libaoCtrl.transform.parent.gameObject.SetActive(false);
        boxCtrl.gameObject.SetActive(false);

        daojuCtrl.Init();
        // The purchase panel is hidden so that a panel from an earlier purchase does not stay on
        // screen after a tab switch.
        daojuDialog.gameObject.SetActive(false);
    }
    #endregion
    #region 礼包界面
    /// <summary>
    /// 礼包界面
    /// </summary>
    public void SetLiBao()
    {
       
        SetTitle(3);
        preGachaEfType = GachaEffectType.LiBao;

        boxCtrl.gameObject.SetActive(false);
        libaoCtrl.transform.parent.gameObject.SetActive(true);
        petCtrl.gameObject.SetActive(false);
        daojuCtrl.transform.parent.gameObject.SetActive(false);

        libaoCtrl.Init();
        libaoDialog.gameObject.SetActive(false);
        viewManager.gameObject.SetActive(false);
        // Gift tab rebuilds also close any preview panel and its collider left open by
        // LiBaoPanelView.
        viewBoxCollider.gameObject.SetActive(false);
    }
    #endregion
    #endregion

    #region 点击
    #region 宠物抽卡

    public void PetPanelClickGacha(GameObject obj)
    {
        // Only the first character of the button name is used. A name starting with "2" gives
        // (GachaType)2, and a non-digit first character makes int.Parse throw.
        int temp = int.Parse(obj.name.Substring(0, 1));
        prePetGachaType = (GachaType)temp;

        if (GameGacha.Instance.IfNeedGemsToGacha(prePetGachaType))
        {
            int price = GameGacha.Instance.GetGachaPrice(prePetGachaType);

            string tip = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10137).Replace("X", price.ToString());

            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, tip);
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

            // The handlers are added on every click that needs gems. Each of them removes both, so
            // one answer clears the pair and they do not pile up across dialogs.
            GameUI_Confirm.Ins.clickConfirmCallBack += HandleclickConfirmCallBack;
            GameUI_Confirm.Ins.clickCancelCallBack += HandleclickCancelCallBack;
        }
        else
        {
            GameGacha.Instance.Gacha(prePetGachaType);
        }

    }

    private void HandleclickCancelCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
    }

    /// <summary>
    /// Uses prePetGachaType as it was stored at click time; another click in between would change
    /// which draw runs.
    /// </summary>
    private void HandleclickConfirmCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= HandleclickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= HandleclickCancelCallBack;
        GameGacha.Instance.Gacha(prePetGachaType);

    }

    /// <summary>
    /// The old effect is destroyed immediately and unused assets are unloaded before the next load,
    /// so two effects are never alive together. The new prefab is placed under this UI's parent at
    /// z -1520. mallEffect is returned whether or not the load succeeded.
    /// </summary>
    private GameUI_Ctrl_MallEffect GetGachaEffectIns()
    {
        if (mallEffect != null)
        {
            mallEffect.gameObject.SetActive(false);
            DestroyImmediate(mallEffect.gameObject);

            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        GameObject tempObj = HxSingleton<HxIO>.Ins.LoadObject("GachaEffect");

        if (tempObj != null)
        {
            tempObj.transform.parent = transform.parent;
            tempObj.transform.localScale = Vector3.one;
            tempObj.transform.localPosition = new Vector3(0f, 0f, -1520f);
            tempObj.SetActive(true);
            mallEffect = tempObj.GetComponent<GameUI_Ctrl_MallEffect>();
        }

        return mallEffect;
    }
    /// <summary>
    /// Same replace-and-load sequence as GetGachaEffectIns, but for the treasure box prefab and
    /// huntEffectIns.
    /// </summary>
    private GameUI_Ctrl_MallBoxHuntEffect GetHuntIns()
    {
        if (huntEffectIns != null)
        {
            huntEffectIns.gameObject.SetActive(false);
            DestroyImmediate(huntEffectIns.gameObject);

            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        GameObject tempObj = HxSingleton<HxIO>.Ins.LoadObject("TreasureBoxEffect");

        if (tempObj != null)
        {
            tempObj.transform.parent = transform.parent;
            tempObj.transform.localScale = Vector3.one;
            tempObj.transform.localPosition = new Vector3(0f, 0f, -1520f);
            tempObj.SetActive(true);
            huntEffectIns = tempObj.GetComponent<GameUI_Ctrl_MallBoxHuntEffect>();
        }

        return huntEffectIns;
    }
    private void mallEffect_buttonShowOkCallBack()
    {
        // Removes itself before raising the event, so each subscription fires at most once even if
        // the effect signals again.
        mallEffect.buttonShowOkCallBack -= mallEffect_buttonShowOkCallBack;

        if (effectButtonOpenCallBack != null)
        {
            effectButtonOpenCallBack();
        }


    }

    /// <summary>
    /// 抽宠物回调
    /// </summary>
    private void PetGachaOKCallBack(GachaType _type, string id)
    {
        // Wraps the single id in a list for InitEffect. Unlike the ten-pull and skill handlers,
        // this one also hides the mall afterwards.
        GameUI_Ctrl_MallPet.instance.petBg.SetActive(true);

        mallEffect = GetGachaEffectIns();
        mallEffect.gameObject.SetActive(true);
        mallEffect.buttonShowOkCallBack += mallEffect_buttonShowOkCallBack;
        List<string> effectIds = new List<string>();
        effectIds.Add(id);
        SetGemsInfo();
        mallEffect.InitEffect(effectIds, GachaEffectType.Pet, _type);

        HideUI();
    }

    private void PetTenGachaOkCallBack(List<string> ids)
    {

        SetGemsInfo();
        mallEffect = GetGachaEffectIns();
        mallEffect.buttonShowOkCallBack += mallEffect_buttonShowOkCallBack;
        mallEffect.gameObject.SetActive(true);
        mallEffect.InitEffect(ids, GachaEffectType.PetTen, GachaType.TEN);
    }
    #endregion
    #region 宝箱
    #endregion
    #region 道具抽卡
    #endregion
    #region 技能抽卡

    /// <summary>
    /// 技能抽卡
    /// </summary>
    public void SkillPanelGacha(GameObject obj)
    {
        // The number comes from the name after its first 12 characters. A trailing "0" means ten
        // pulls, a trailing "1" becomes 7 and any other number is passed on as is. Names of 12
        // characters or fewer make Substring or int.Parse throw.
        int temp = int.Parse(obj.name.Substring(12, obj.name.Length - 12));

        if (temp == 0)//10连抽
        {
            GameGacha.Instance.GachaSkillTenTimes();
        }
        else//单个抽
        {
            if (temp == 1)
            {
                temp = 7;
            }

            preSkillGachaIndex = temp;

            GameGacha.Instance.GachaSkill(temp);
        }
    }

    /// <summary>
    /// 抽技能 1次
    /// </summary>
    public void SkillGachaOnceOkCallBack(List<string> ids)
    {
        // Same sequence as the ten-pull handler, but tagged SkillOnce with GachaType.SKILLONE; the
        // mall stays visible.
        SetGemsInfo();
        mallEffect = GetGachaEffectIns();
        mallEffect.buttonShowOkCallBack += mallEffect_buttonShowOkCallBack;
        mallEffect.gameObject.SetActive(true);
        mallEffect.InitEffect(ids, GachaEffectType.SkillOnce, GachaType.SKILLONE);
    }

    /// <summary>
    /// 抽技能回调 10次
    /// </summary>
    public void SkillGachaTenOkCallBack(List<string> ids)
    {
        // Refreshes gems, swaps in a new effect, hooks its button callback and plays the ten skill
        // results.
        SetGemsInfo();
        mallEffect = GetGachaEffectIns();
        mallEffect.buttonShowOkCallBack += mallEffect_buttonShowOkCallBack;
        mallEffect.gameObject.SetActive(true);

        mallEffect.InitEffect(ids, GachaEffectType.SkillTen, GachaType.SKILLTEN);
    }
    #endregion

    #region 礼包 触发

    /// <summary>
    /// 购买 
    /// </summary>
    public void LiBaoPanelBuy(GameObject obj)
    {
        // The row index comes from the parent object's name. For example, parent "2" whose
        // datas[2].promote is 300, with 250 gems, opens the charge dialog with index 3 instead of
        // buying.
        int index = int.Parse(obj.transform.parent.gameObject.name);
        string flag = libaoCtrl.datas[index].flag;

        if (GamePlayer.Instance.data.gem >= libaoCtrl.datas[index].promote)
        {
            GameMall.Instance.MallBuyItem(flag, 1);
        }
        else
        {
            ShowChargeDialog(3);
        }
    }

    /// <summary>
    /// 预览
    /// </summary>
    public void LiBaoPanelView(string itemId)
    {
        // flag is set to false before Init so that Init sees it when it runs.
        viewBoxCollider.SetActive(true);
        viewManager.gameObject.SetActive(true);
        viewManager.flag = false;
        viewManager.Init(itemId);
    }

    #endregion

    #region 查看详情  宠物 技能

    /// <summary>
    /// 查看详情
    /// </summary>
    public void ViewGachaDetail(GachaEffectType type, string id)
    {
        // Only Pet and SkillOnce open a detail screen; PetTen, SkillTen and the other types do
        // nothing. For pets, the static detail fields are set before the screen is created.
        switch (type)
        {
            case GachaEffectType.Pet:
                //查看宠物详情
                GameUI_Con_Detail_Pet.petId = id;
                GameUI_Con_Detail_Pet.needShowChange = false;
                GameUI_Con_Detail_Pet.wasTeam = false;
                GameUI_Con_Detail_Pet.Ins.InstanceUIObj();
                GameUI_Detail_Pet.Ins.closePetDetailCallBack += ClosePetDetailCallBack;
                GameUI_Detail_Pet.Ins.openUpgradeCallBack += OpenUpgradePetCallBack;
                break;
            case GachaEffectType.SkillOnce:
                //查看技能详情
                GameUI_Con_Detail_Skill.needShowChange = false;
                GameUI_Con_Detail_Skill.Ins.InstanceUIObj();
                GameUI_Detail_Skill.ins.closeSkillDetailCallBack += CloseSkillDetailCallBack;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 宠物详情返回回调
    /// </summary>
    private void PetDetailBack()
    {
        // Calls SetPet again, which repeats the level check, so a locked player may be moved to
        // another tab or shown the tip.
        AppearUI();
        SetPet();
        GameUI_Detail_Pet.Ins.closePetDetailCallBack -= ClosePetDetailCallBack;
        GameUI_Detail_Pet.Ins.openUpgradeCallBack -= OpenUpgradePetCallBack;
    }

    /// <summary>
    /// 关闭宠物详情
    /// </summary>
    private void ClosePetDetailCallBack()
    {
        PetDetailBack();
    }
    /// <summary>
    /// 打开宠物升级
    /// </summary>
    private void OpenUpgradePetCallBack()
    {
        // Hides the mall while the pet upgrade screen is open; PetDetailBack brings it back when
        // the detail screen closes.
        HideUI();
    }

    /// <summary>
    /// 关闭升级返回
    /// </summary>
    private void CloseUpgratePetCallBack()
    {
        PetDetailBack();
    }

    /// <summary>
    /// 技能详情返回回调
    /// </summary>
    private void SkillDetailBack()
    {
        // Unlike PetDetailBack, no tab is rebuilt here; the mall just reappears as it was.
        AppearUI();
        GameUI_Detail_Skill.ins.closeSkillDetailCallBack -= CloseSkillDetailCallBack;
    }

    /// <summary>
    /// 关闭技能详情
    /// </summary>
    private void CloseSkillDetailCallBack()
    {
        SkillDetailBack();
    }
    /// <summary>
    /// 关闭技能升级
    /// </summary>
    private void CloseSkillUpgradeCallBack()
    {
        SkillDetailBack();
    }

    /// <summary>
    /// 打开技能升级
    /// </summary>
    private void OpenSkillUpgradeCallBack()
    {
        HideUI();
    }
    #endregion

    #endregion

    #region 回调
    /// <summary>
    /// 购买物品
    /// </summary>
    public void BuyItemCountDialogCloseCallBack()
    {

    }

    /// <summary>
    /// The two checks are independent, so a flag found in both lists updates the item labels and
    /// also rebuilds the gift tab.
    /// </summary>
    public void BuyItemOkCallBack(string flag)
    {
        SetGemsInfo();

        //道具
        if (ClientMallData.Instance.daoJuIds.Contains(flag))
        {
            daoJuItem.hasCountLabel.text = GameItemData.Instance.GetItemCount(daoJuItem.mallCtrl.itemId).ToString();
            daoJuItem.priceNowLabel.text = GameTools.GetBuyPrice(daoJuItem.mallCtrl).ToString();
        }

        //礼包
        if (ClientMallData.Instance.vipIds.Contains(flag))
        {
            SetLiBao();

            // SetLiBao has just hidden libaoDialog, so the success tween is reset to run from 1 to
            // 0, re-enabled and played forward to show the result.
            libaoDialog.dialogSuccess.from = 1f;
            libaoDialog.dialogSuccess.to = 0f;
            libaoDialog.dialogSuccess.Reset();
            libaoDialog.dialogSuccess.enabled = true;
            libaoDialog.dialogSuccess.gameObject.SetActive(true);
            libaoDialog.dialogSuccess.Play(true);
        }
    }
    #endregion

    #region 功能
    #region 转到充值面板
    public void ShowChargeDialog(int index)
    {
        // The index is passed through unchanged; LiBaoPanelBuy uses 3.
        GameChargeManager.Ins.TurnToCharge(ChargeType.Dialog, GameUIType.MainMenu_Mall, index);
    }
    #endregion

    /// <summary>
    /// The parameterless signature used by effectButtonOpenCallBack.
    /// </summary>
    public delegate void EffectButtonOpenCallBack();
    #endregion
}
