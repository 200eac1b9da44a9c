/*
 * Runs a horizontal strip of activity icons and opens the panel for whichever icon is selected.
 * The instance comes from the shared singleton `Ins`, and `InitUI` must run before `Open`.
 * `InitUI` binds the strip's child transforms, collects six base icons and subscribes to the
 * grid's centering callback. `Open` filters those icons by `VipLock`, completion state and player
 * level, then adds feature-flagged icons. It lays the chosen icons out 105 units apart along x,
 * scrolls to the requested one and opens its panel. Later selection changes come from a drag
 * settling (`OnFinishDrag`), a click (`OnClickIcon`) or the arrow scrolls (`GoNext`/`GoPre`), and
 * `Close` undoes `InitUI` and destroys the root.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// //huodong中枢
/// </summary>
public class GameUI_HuoDong_All : GameUIbase
{

    public bool IsOpen = false;
    /// <summary>
    /// Each of these properties looks up a named child on every access through `uicompent`, so they
    /// only work after `InitUI` has run on an object whose `UICompent` was picked up by the base
    /// class.
    /// </summary>
    public UnityEngine.Transform uiRoot { get { return uicompent.GetTransform("Root"); } }
    public UnityEngine.Transform panelRoot { get { return uicompent.GetTransform("Panel"); } }
    public UnityEngine.Transform GridTransform { get { return uicompent.GetTransform("Grid"); } }
    public UnityEngine.Transform Activity_08_AwardChargeTransform { get { return uicompent.GetTransform("Activity_08_AwardCharge"); } }
    public UnityEngine.Transform AwardCost { get { return uicompent.GetTransform("Activity_09_AwardCost"); } }
    public UnityEngine.Transform OpBuy { get { return uicompent.GetTransform("Activity_10_OpBuy"); } }
    public UnityEngine.Transform Activity_01_TwoDayTransform { get { return uicompent.GetTransform("Activity_01_TwoDay"); } }
    public UnityEngine.Transform Activity_06_EightTransform { get { return uicompent.GetTransform("Activity_06_Eight"); } }
    public UnityEngine.Transform DailyCharge { get { return uicompent.GetTransform("Activity_11_DialyCharge"); } }
    public UnityEngine.Transform FiveStar { get { return uicompent.GetTransform("Activity_12_FiveStar"); } }
    public UnityEngine.Transform PayCard { get { return uicompent.GetTransform("Activity_07_PayCard"); } }
    public UnityEngine.Transform FuLi { get { return uicompent.GetTransform("Activity_13_FuLi"); } }
    public UnityEngine.Transform ZhuanPan { get { return uicompent.GetTransform("Activity_14_ZhuanPan"); } }
    public UnityEngine.Transform PayGift { get { return uicompent.GetTransform("Activity_15_PayGift"); } }
    public UnityEngine.Transform ShuangB { get { return uicompent.GetTransform("Activity_17_ShuangB"); } }
    public UnityEngine.Transform ZaJinGuan { get { return uicompent.GetTransform("Activity_18_ZaJinGuan"); } }
    public UnityEngine.Transform SingleReturn { get { return uicompent.GetTransform("Activity_20_SingleReturn"); } }
    public UnityEngine.Transform MeShop { get { return uicompent.GetTransform("Activity_22_MeShop"); } }
    public UnityEngine.Transform FirstReturn { get { return uicompent.GetTransform("Activity_21_FirstReturn"); } }
    public UnityEngine.Transform RefSkill { get { return uicompent.GetTransform("Activity_23_RefSkill"); } }
    public UnityEngine.Transform PetEvo { get { return uicompent.GetTransform("Activity_24_PetEvo"); } }
    public UnityEngine.Transform PetAdvance { get { return uicompent.GetTransform("Activity_25_PetAdvance"); } }
    public UnityEngine.Transform EquipmentEvo { get { return uicompent.GetTransform("Activity_26_EquipmentEvo"); } }
    public UnityEngine.Transform PerformWonder { get { return uicompent.GetTransform("Activity_27_PerformWonder"); } }
    public UnityEngine.Transform Sign { get { return uicompent.GetTransform("Activity_02_Sign"); } }
    public UnityEngine.Transform Slot { get { return uicompent.GetTransform("Activity_05_Slot"); } }
    public UnityEngine.Transform Eat { get { return uicompent.GetTransform("Activity_04_Eat"); } }
    public UnityEngine.Transform NewCat { get { return uicompent.GetTransform("Activity_03_NewCat"); } }
    /// <summary>
    /// These four return the child's `GameObject` rather than its `Transform`, which is why `Open`
    /// calls `SetActive` on them directly.
    /// </summary>
    public GameObject ePreciousLvUp { get { return uicompent.GetTransform("Activity_28_PreciousLvUp").gameObject; } }
    public GameObject DailyConsum { get { return uicompent.GetTransform("Activity_29_DaliyConsum").gameObject; } }
    public GameObject LimitBuy { get { return uicompent.GetTransform("Activity_30_LimitBuy").gameObject; } }
    public GameObject eFirstSelection { get { return uicompent.GetTransform("Activity_31_FirstSelection").gameObject; } }
    /// <summary>
    /// Centering component on the grid; its `onFinished` event drives `OnFinishDrag`.
    /// </summary>
    public UICenterOnChild centerChild;
    /// <summary>
    /// The icon currently highlighted; `InitUI` seeds it with the Eat icon, and `ChooseOpen` and
    /// `OnFinishDrag` replace it.
    /// </summary>
    public GameUI_Ctrl_HuoDong curChooseObj;
    /// <summary>
    /// The six base icons that `Open` checks against `VipLock`, completion and level gates.
    /// </summary>
    public List<GameObject> obj_Totle;
    /// <summary>
    /// Icons shown in the strip, in display order; an icon's index becomes its layout slot.
    /// `InitUI` replaces it with an empty list and `Open` only appends to it.
    /// </summary>
    private List<GameObject> obj_Active = new List<GameObject>();
    /// <summary>
    /// `mself` is the root object passed to `InitUI`; `Close` destroys it and nulls it.
    /// </summary>
    private static GameUI_HuoDong_All ins; private GameObject mself = null;
    /// <summary>
    /// Spacing between icon slots and the distance one arrow scroll moves the panel; slot 3 sits at
    /// x = 3 × 105 = 315.
    /// </summary>
    private UnityEngine.Vector3 cellWidth = new UnityEngine.Vector3(105.0f, 0, 0);
    private GameUI_HuoDong_All() { }
    /// <summary>
    /// Reuses any instance already registered in `MonoManager.Ins.methodctorDic` under the class
    /// name; otherwise it creates one and registers it, so later lookups return the same object.
    /// </summary>
    public static GameUI_HuoDong_All Ins { get { if (ins == null) { string exname = "GameUI_HuoDong_All"; object temp = null; if (MonoManager.Ins.methodctorDic.TryGetValue(exname, out temp)) ins = (GameUI_HuoDong_All)temp; else { ins = new GameUI_HuoDong_All(); MonoManager.Ins.methodctorDic.Add(exname, ins); } } return ins; } }

    public override void InitUI(GameObject obj)
    {
        // Sets `uicompent` or `uidic`, which every transform property below depends on, so this
        // call has to come first.
        base.InitUI(obj);
        mself = obj;
        UnityEngine.Debug.Log("huodong base init over...");
        centerChild = GridTransform.GetComponent<UICenterOnChild>();
        // The Eat icon is the starting selection, so `ChooseOpen` and `OnFinishDrag` always have a
        // current icon to compare against.
        curChooseObj = Eat.GetComponent<GameUI_Ctrl_HuoDong>();
        obj_Totle = new List<GameObject>();
        obj_Active = new List<GameObject>();
        // The order of these adds fixes the left-to-right order of the base icons, ahead of every
        // feature-flagged icon that `Open` appends.
        obj_Totle.Add(Slot.gameObject);
        obj_Totle.Add(Sign.gameObject);
        obj_Totle.Add(Eat.gameObject);
        obj_Totle.Add(NewCat.gameObject);
        obj_Totle.Add(Activity_01_TwoDayTransform.gameObject);
        obj_Totle.Add(Activity_06_EightTransform.gameObject);
        // Paired with the removal in `OnDestroy`, so `Close` must run before this object is
        // initialised again.
        centerChild.onFinished += OnFinishDrag;
        // Paired with `GameUI_DownMenu.Ins.High()` in `OnDestroy`.
        GameUI_DownMenu.Ins.Low();
        UnityEngine.Debug.Log("huodong init over...");
    }
    /// <summary>
    /// Runs when the grid settles on an icon after a drag. It does nothing if the centered icon has
    /// the same name as the current one. Otherwise it un-highlights the old icon, highlights the
    /// new one and opens its panel, using the `uiType` and `mnType` stored on that icon.
    /// </summary>
    private void OnFinishDrag()
    {
        UnityEngine.Debug.Log("finish drag...");
        if (curChooseObj != null)
        {
            // Icons are matched by `GameObject` name, not by reference.
            if (curChooseObj.name.Equals(centerChild.centeredObject.name))
            {
                return;
            }
            curChooseObj.OnUnChoose();
        }
        curChooseObj = centerChild.centeredObject.GetComponent<GameUI_Ctrl_HuoDong>();
        curChooseObj.OnChoose();
        // `mnType` only matters for the `HotFixed` type, where it picks which hot-fix panel
        // `openhotfixui` loads.
        OpenUiUseType(curChooseObj.GetComponent<GameUI_Ctrl_ButtonUIType>().uiType, curChooseObj.GetComponent<GameUI_Ctrl_ButtonUIType>().mnType);
    }

    // 删除消息监听
    private void OnDestroy()
    {
        centerChild.onFinished -= OnFinishDrag;
        GameUI_DownMenu.Ins.High();
    }
    // 打开主界面
    public void Open(GameUIType openType)
    {
        UnityEngine.Debug.Log("huodong open beg...");
        // Builds the active icon list in two passes: base icons from `obj_Totle`, then flag-gated
        // icons, then the always-shown PayCard and the FiveStar icon. Afterwards it lays them out,
        // selects the one matching `openType` and opens that panel.
        int nmxcnt = obj_Totle.Count;
        int nplayerGate = GamePlayer.Instance.data.playerLevel;
        int nkaifangGate = 0;
        GameUI_Ctrl_ButtonUIType buttonType;
        for (int i = 0; i < nmxcnt; i++)
        {
            // An icon without a `GameUI_Ctrl_ButtonUIType` skips the level gate and is handled by
            // the `VipLock`-only branch further down.
            buttonType = obj_Totle[i].GetComponent<GameUI_Ctrl_ButtonUIType>();
            if (buttonType != null)
            {
                // With `VipLock` off, only the Sign icon passes this check, and it still has to
                // clear the level gate below.
                if (!InitData.Instance.VipLock && !buttonType.uiType.Equals(GameUIType.Game_Activity_Sign))
                {
                    obj_Totle[i].SetActive(false);
                    continue;
                }
                // The two-day icon is hidden once its bonus has been awarded, and the eight-day
                // icon once `freshmanBonusList` holds 8 entries.
                if (buttonType.uiType.Equals(GameUIType.Game_Activity_TwoDay) && ServerEight.Instance.twoDayBonus.awardTwoDayBonus)
                {

                    Activity_01_TwoDayTransform.gameObject.SetActive(false);
                    continue;
                }
                if (buttonType.uiType.Equals(GameUIType.Game_Activity_Eight) && ServerEight.Instance.freshmanBonusList.Count == 8)
                {
                    Activity_06_EightTransform.gameObject.SetActive(false);
                    continue;
                }
                // The icon is shown only when the player's level reaches the icon type's open
                // level; for example, level 10 against an open level of 12 hides it.
                nkaifangGate = ClientLevelUpData.Instance.GetOpenLevel(buttonType.uiType);
                if (nplayerGate >= nkaifangGate)
                {
                    obj_Active.Add(obj_Totle[i]);
                    // Reparenting under the grid puts the icon among the children that the
                    // centering component and the layout loop work with.
                    obj_Totle[i].transform.parent = GridTransform;
                }
                else
                {
                    obj_Totle[i].SetActive(false);
                }
                continue;

            }
            if (!InitData.Instance.VipLock)
            {
                obj_Totle[i].SetActive(false);
                continue;
            }
            obj_Active.Add(obj_Totle[i]);
            obj_Totle[i].transform.parent = GridTransform;
        }
        // Each feature icon below needs its own activity flag and `VipLock` together. They are
        // appended in this fixed order, which becomes their left-to-right order after the base
        // icons.
        if (GameActivities.Instance.CanAwardCharge && InitData.Instance.VipLock)
        {
            Activity_08_AwardChargeTransform.gameObject.SetActive(true);
            obj_Active.Add(Activity_08_AwardChargeTransform.gameObject);
            Activity_08_AwardChargeTransform.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanAwardCost && InitData.Instance.VipLock)
        {
            AwardCost.gameObject.SetActive(true);
            obj_Active.Add(AwardCost.gameObject);
            AwardCost.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanOpBuy && InitData.Instance.VipLock)
        {
            OpBuy.gameObject.SetActive(true);
            obj_Active.Add(OpBuy.gameObject);
            OpBuy.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanDailyCharge && InitData.Instance.VipLock)
        {
            DailyCharge.gameObject.SetActive(true);
            obj_Active.Add(DailyCharge.gameObject);
            DailyCharge.transform.parent = GridTransform;
        }

        if (GameActivities.Instance.CanBonus && InitData.Instance.VipLock)
        {
            FuLi.gameObject.SetActive(true);
            obj_Active.Add(FuLi.gameObject);
            FuLi.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanLucky && InitData.Instance.VipLock)
        {
            ZhuanPan.gameObject.SetActive(true);
            obj_Active.Add(ZhuanPan.gameObject);
            ZhuanPan.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanChargeGift && InitData.Instance.VipLock)
        {
            PayGift.gameObject.SetActive(true);
            obj_Active.Add(PayGift.gameObject);
            PayGift.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanDoubleCost && InitData.Instance.VipLock)
        {
            ShuangB.gameObject.SetActive(true);
            obj_Active.Add(ShuangB.gameObject);
            ShuangB.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanZaJinGuanCost && InitData.Instance.VipLock)
        {
            ZaJinGuan.gameObject.SetActive(true);
            obj_Active.Add(ZaJinGuan.gameObject);
            ZaJinGuan.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanSingleBack && InitData.Instance.VipLock)
        {
            SingleReturn.gameObject.SetActive(true);
            obj_Active.Add(SingleReturn.gameObject);
            SingleReturn.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanFirstBack && InitData.Instance.VipLock)
        {
            FirstReturn.gameObject.SetActive(true);
            obj_Active.Add(FirstReturn.gameObject);
            FirstReturn.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanMystery && InitData.Instance.VipLock)
        {
            MeShop.gameObject.SetActive(true);
            obj_Active.Add(MeShop.gameObject);
            MeShop.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanSkillRef && InitData.Instance.VipLock)
        {
            RefSkill.gameObject.SetActive(true);
            obj_Active.Add(RefSkill.gameObject);
            RefSkill.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanPetEvo && InitData.Instance.VipLock)
        {
            PetEvo.gameObject.SetActive(true);
            obj_Active.Add(PetEvo.gameObject);
            PetEvo.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanPetAdv && InitData.Instance.VipLock)
        {
            PetAdvance.gameObject.SetActive(true);
            obj_Active.Add(PetAdvance.gameObject);
            PetAdvance.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanEquipment && InitData.Instance.VipLock)
        {
            EquipmentEvo.gameObject.SetActive(true);
            obj_Active.Add(EquipmentEvo.gameObject);
            EquipmentEvo.transform.parent = GridTransform;
        }
        if (GameActivities.Instance.CanStone && InitData.Instance.VipLock)
        {
            PerformWonder.gameObject.SetActive(true);
            obj_Active.Add(PerformWonder.gameObject);
            PerformWonder.transform.parent = GridTransform;
        }
        if (GameNewActivity.Instance.CanStoneCombine && InitData.Instance.VipLock)
        {
            // The next three icons go through the null check; if it fails, the icon is simply left
            // out of the strip and a message is logged.
            if (ePreciousLvUp != null)
            {
                ePreciousLvUp.SetActive(true);
                obj_Active.Add(ePreciousLvUp);
                ePreciousLvUp.transform.parent = GridTransform;
            }
            else
            {
                Debug.Log("EPreLvUp is null!");
            }
        }
        if (GameNewActivity.Instance.CanDailyCost && InitData.Instance.VipLock)
        {
            if (DailyConsum != null)
            {
                DailyConsum.SetActive(true);
                obj_Active.Add(DailyConsum);
                DailyConsum.transform.parent = GridTransform;
            }
            else
            {
                Debug.Log("DailyConsum is null!");
            }
        }
        if (GameNewActivity.Instance.CanGroupBuy && InitData.Instance.VipLock)
        {
            if (LimitBuy != null)
            {
                LimitBuy.SetActive(true);
                obj_Active.Add(LimitBuy);
                LimitBuy.transform.parent = GridTransform;
            }
            else
            {
                Debug.Log("LimitBuy is null!");
            }
        }
        // Unlike the three before it, this icon is added without a null check.
        if (GameNewActivity.Instance.CanLottery && InitData.Instance.VipLock)
        {
            eFirstSelection.SetActive(true);
            obj_Active.Add(eFirstSelection);
            eFirstSelection.transform.parent = GridTransform;
        }
        // PayCard depends only on `VipLock`, and it is explicitly hidden when that is off.
        if (InitData.Instance.VipLock)
        {
            PayCard.gameObject.SetActive(true);
            obj_Active.Add(PayCard.gameObject);
            PayCard.transform.parent = GridTransform;
        }
        else
        {
            PayCard.gameObject.SetActive(false);
        }

        // FiveStar additionally needs `FiveStarKeyLock`.
        if (InitData.Instance.FiveStarKeyLock && InitData.Instance.VipLock)
        {
            FiveStar.gameObject.SetActive(true);
            obj_Active.Add(FiveStar.gameObject);
            FiveStar.transform.parent = GridTransform;
        }
        UnityEngine.Debug.Log("//huodong open beg...");
        // This stays 0 when no active icon matches `openType`, so the first icon is selected while
        // the panel for `openType` is still opened. At least one icon must be active, because
        // index 0 is read below.
        int active_index = 0;
        for (int i = 0; i < obj_Active.Count; i++)
        {
            // Slot i goes to x = 105 × i; for example, i = 2 gives (210, 0, 0). Icons hidden by
            // earlier gates never reach this list, and every listed icon is switched on here.
            obj_Active[i].transform.localPosition = cellWidth * i;
            obj_Active[i].SetActive(true);
            // Every active icon needs a `GameUI_Ctrl_ButtonUIType` at this point. The loop does
            // not break, so if several icons share `openType`, the last one wins.
            if (obj_Active[i].GetComponent<GameUI_Ctrl_ButtonUIType>().uiType.Equals(openType))
                active_index = i;
        }
        UnityEngine.Debug.Log("////huodong open beg...");
        // Scrolls the strip so the chosen icon takes the current icon's place and becomes the
        // selection.
        ChooseOpen(obj_Active[active_index]);
        UnityEngine.Debug.Log("//////huodong open beg...");
        // Uses `openType` itself rather than the chosen icon's type, together with the `mnType` of
        // the chosen icon.
        OpenUiUseType(openType, obj_Active[active_index].GetComponent<GameUI_Ctrl_ButtonUIType>().mnType);

    }
    // 关闭主界面
    public void Close()
    {
        // Because `mself` is nulled after the first call, a second `Close` does nothing.
        if (mself != null)
        {
            OnDestroy();
            GameObject.Destroy(mself);
            mself = null;
        }
    }
    /// <summary>
    /// A click on the already-selected icon is ignored; any other icon is scrolled into place and
    /// its panel opened.
    /// </summary>
    public void OnClickIcon(GameObject ob)
    {
        if (curChooseObj != null && curChooseObj.name.Equals(ob.name))
            return;
        ChooseOpen(ob);
        GameUI_Ctrl_ButtonUIType buttonType = ob.GetComponent<GameUI_Ctrl_ButtonUIType>();
        OpenUiUseType(buttonType.uiType, buttonType.mnType);
    }
    /// <summary>
    /// Every case first closes all UIs through both `GameUI_MainManager` and
    /// `GameUI_NewMainController`, then instantiates the panel for that type. A type with no case
    /// leaves everything as it was. `nhotfixedidx` is read only by the `HotFixed` case.
    /// </summary>
    private void OpenUiUseType(GameUIType uiType, int nhotfixedidx = 0)
    {
        switch (uiType)
        {
            case GameUIType.Game_Activity_Eat:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_Eat.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_NewCat:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_MiaoMiao.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_Sign:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_Sign.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_Eight:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Eight.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_TwoDay:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                Game_Con_TwoDay.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_PayCard:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_PayCard.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_Slot:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_Slot.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_AwardCharge:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_AwardCharge.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_AwardCost:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_AwardCost.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_OpBuy:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_OpBuy.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_DailyCharge:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_DailyCharge.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_FiveStar:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_FiveStar.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_FuLi:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Avtivity_FuLi.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_ZhuanPan:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Avtivity_ZhuanPan.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_PayGift:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_Paygift.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_ShuangB:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_ShuangB.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_ZaJinGuan:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_ZaJinGuan.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_SingleReturn:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_eSingleReturn.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_FirstReturn:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_eFirstReturn.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_MysteryShop:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_eMysteryShop.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_RefSkill:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_eRefSkill.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_PetEvolution:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_ePetEvolution.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_PetAdvance:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_ePetAdvance.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_EquipmentEvo:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_eEquipmentEvo.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_PerformWonder:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                GameUI_Con_Activity_ePerformWonder.Ins.InstanceUIObj();
                break;
            // The `HotFixed` type covers several panels, and the icon's `mnType` decides which one
            // opens.
            case GameUIType.Game_Activity_HotFixed:
                GameUI_MainManager.CloseAllUI();
                GameUI_NewMainController.Ins.CloseAllUI();
                openhotfixui(nhotfixedidx);
                break;
        }
    }
    /// <summary>
    /// Indices 1 to 4 each find the scene object `Game_Activity_HotFixedRoot`, load a prefab under
    /// it through `GameUI_Act_Tot.GetUIObj` and hand it to the matching controller's `InitUI`; any
    /// other index does nothing. That root object must exist, because its transform is read without
    /// a check.
    /// </summary>
    private void openhotfixui(int nidx)
    {
        switch (nidx)
        {
            case 1:
                GameObject mgroot = GameObject.Find("Game_Activity_HotFixedRoot");
                GameObject gPerCombine = GameUI_Act_Tot.GetUIObj("GameUIPrefab/Activity/Game_Activity_PreciousLvUp", mgroot.transform);
                GameUI_Activity_StoneLvUp.Ins.InitUI(gPerCombine);
                break;
            case 2:
                GameObject mgrootdaliy = GameObject.Find("Game_Activity_HotFixedRoot");
                GameObject gdaliyUI = GameUI_Act_Tot.GetUIObj("GameUIPrefab/Activity/Game_Activity_DailyConsum", mgrootdaliy.transform);
                GameUI_Ctrl_Activity_NewDailyConsum.Ins.InitUI(gdaliyUI);
                break;
            case 3:
                GameObject mgrootGB = GameObject.Find("Game_Activity_HotFixedRoot");
                GameObject gGBUI = GameUI_Act_Tot.GetUIObj("GameUIPrefab/Activity/Game_Activity_LimitBuy", mgrootGB.transform);
                GameUI_Ctrl_Activity_NewLimiBuy.Ins.InitUI(gGBUI);
                break;
            case 4:
                GameObject mgrootFS = GameObject.Find("Game_Activity_HotFixedRoot");
                GameObject gFSUI = GameUI_Act_Tot.GetUIObj("GameUIPrefab/Activity/Game_Activity_FirstSelection", mgrootFS.transform);
                GameUI_Ctrl_Activity_NewFirstSelection.Ins.InitUI(gFSUI);
                break;
        }
    }
    /// <summary>
    /// Runs after an arrow scroll finishes, so the centering component can snap the strip onto an
    /// icon.
    /// </summary>
    private void OnDragFinish()
    {
        centerChild.Recenter();
    }
    /// <summary>
    /// Runs when `ChooseOpen`'s scroll finishes, so the new icon is only highlighted once it is in
    /// place.
    /// </summary>
    private void ChooseOpenFinish()
    {
        curChooseObj.OnChoose();
    }
    public void GoNext(GameObject go)
    {
        // Moves the panel one slot (105 units) to the left with spring strength 16, which brings
        // the next icon toward the centre.
        SpringPanel sp = SpringPanel.Begin(panelRoot.gameObject, panelRoot.transform.localPosition - cellWidth, 16.0f);
        sp.onFinished = OnDragFinish;
    }
    public void GoPre(GameObject go)
    {
        // Mirror of `GoNext`: moves the panel 105 units to the right.
        SpringPanel sp = SpringPanel.Begin(panelRoot.gameObject, panelRoot.transform.localPosition + cellWidth, 16.0f);
        sp.onFinished = OnDragFinish;
    }
    /// <summary>
    /// `curChooseObj` must be non-null here, because it is dereferenced without a check; `InitUI`
    /// guarantees this by seeding it.
    /// </summary>
    private void ChooseOpen(GameObject ob)
    {
        if (curChooseObj.name.Equals(ob.name))
        {
            curChooseObj.OnChoose();
            return;
        }
        // The panel shifts by the x distance between the current and target icons. With the
        // current icon at 105 and the target at 315, `dis.x` is -210, so the panel moves 210 left
        // and the target lands where the current icon was.
        UnityEngine.Vector3 dis = curChooseObj.transform.localPosition - ob.transform.localPosition;
        // Only horizontal scrolling is wanted, so the y and z differences are dropped.
        dis.y = 0; dis.z = 0;
        SpringPanel sp = SpringPanel.Begin(panelRoot.gameObject, panelRoot.transform.localPosition + dis, 16.0f);
        sp.onFinished = ChooseOpenFinish;
        // The old icon is un-highlighted at once, while the new one is highlighted only when the
        // spring finishes, in `ChooseOpenFinish`.
        curChooseObj.OnUnChoose();
        curChooseObj = ob.GetComponent<GameUI_Ctrl_HuoDong>();
    }
}
