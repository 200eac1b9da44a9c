/*
 * Builds and drives a horizontal strip of activity buttons, where selecting a button opens the
 * matching activity page. Open filters the inspector list obj_Totle by claimed bonuses and player
 * level. It then appends the event buttons whose GameActivities flags are set, plus PayCard and
 * FiveStar, each gated by its own check. It lays the buttons out 105 units apart and selects the
 * button for the requested type. A button is selected through ChooseOpen, which springs the scroll
 * panel so the target takes the old choice's place, or through OnFinishDrag after a drag. Both
 * update curChooseObj, and opening a page goes through OpenUiUseType, which closes all UI and
 * instantiates that activity's page.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_TotalHuoDong : MonoBehaviour {
    /// <summary>
    /// Set in Awake to the latest instance; other pages such as GameUI_TwoDay reach Close through
    /// it.
    /// </summary>
    public static GameUI_TotalHuoDong Ins;
    public bool IsOpen = false;

    public GameObject Root;
    public UIPanel panelRoot;
    public Transform uiRoot;
    public GameObject AwardCharge, AwardCost, OpBuy, TwoDay, EightDay, DailyCharge,
           FiveStar, PayCard, FuLi, ZhuanPan, PayGift, ShuangB, ZaJinGuan, eSingleReturn,
           eFirstReturn, eMesteryShop, eRefSkill, ePetEvo, ePetAdvance, eEquipmentEvo, ePerformWonder;

    /// <summary>
    /// Buttons shown by the current Open, in layout order, so entry i sits at x = 105 * i; it is
    /// cleared and rebuilt on every Open.
    /// </summary>
    List<GameObject> obj_Active = new List<GameObject>();
    /// <summary>
    /// Base buttons, checked against claim flags and unlock levels on each Open; the event buttons
    /// in the fields above are appended after them.
    /// </summary>
    public List<GameObject> obj_Totle;

    /// <summary>
    /// Spacing between buttons along x, and the distance GoNext and GoPre scroll the panel per
    /// step.
    /// </summary>
    Vector3 cellWidth = new Vector3(105, 0, 0);

    private int curChooseIndex;

    public UICenterOnChild centerChild;

    /// <summary>
    /// Currently highlighted button. ChooseOpen reads it without a null check, so it must already
    /// reference a button before Open or an icon click reaches ChooseOpen.
    /// </summary>
    public GameUI_Ctrl_HuoDong curChooseObj;

    /// <summary>
    /// Runs after a drag settles on a centered child. Buttons are compared by name, so each needs a
    /// unique name, and when the centered button is already chosen nothing reopens. The centered
    /// object must carry both GameUI_Ctrl_HuoDong and GameUI_Ctrl_ButtonUIType.
    /// </summary>
    private void OnFinishDrag() {
        if (curChooseObj != null) {
            if (curChooseObj.name.Equals(centerChild.centeredObject.name)) {
                return;
            }
            curChooseObj.OnUnChoose();
        }
        curChooseObj = centerChild.centeredObject.GetComponent<GameUI_Ctrl_HuoDong>();
        curChooseObj.OnChoose();
        // 开启对应UI
        OpenUiUseType(curChooseObj.GetComponent<GameUI_Ctrl_ButtonUIType>().uiType);
    }

    void Awake() {
        Ins = this;
    }

    /// <summary>
    /// Rebuilds the strip from scratch, then highlights and opens the page for openType.
    /// </summary>
    public void Open(GameUIType openType) {
        var rootCount = obj_Totle.Count;
        obj_Active.Clear();

        int playerLevel = GamePlayer.Instance.data.playerLevel;
        int levelReq = 0; //等级,开放条件
        GameUI_Ctrl_ButtonUIType btn;
        for (int i = 0; i < rootCount; i++) {
            btn = obj_Totle[i].GetComponent<GameUI_Ctrl_ButtonUIType>();
            if (btn != null) {
                // Once the two-day bonus is claimed, the TwoDay field object is deactivated and
                // this entry is left out of obj_Active; likewise EightDay is deactivated once
                // freshmanBonusList holds 8 entries.
                if (btn.uiType.Equals(GameUIType.Game_Activity_TwoDay) && ServerEight.Instance.twoDayBonus.awardTwoDayBonus) {
                    //已领取奖励,隐藏两日达成按钮
                    TwoDay.SetActive(false);
                }
                else if (btn.uiType.Equals(GameUIType.Game_Activity_Eight) && ServerEight.Instance.freshmanBonusList.Count == 8) {
                    //已领取奖励,隐藏连续八天登录按钮
                    EightDay.SetActive(false);
                }
                else {
                    // An entry whose player level is at or above this unlock level is shown and
                    // reparented under uiRoot; otherwise it is deactivated and checked again on
                    // the next Open.
                    levelReq = ClientLevelUpData.Instance.GetOpenLevel(btn.uiType);
                    if (playerLevel >= levelReq) {
                        //等级达标
                        obj_Active.Add(obj_Totle[i]);
                        obj_Totle[i].transform.parent = uiRoot;
                    }
                    else {
                        //移除，下次打开再检查
                        obj_Totle[i].SetActive(false);
                        continue;
                    }
                }
            }
            else {
                // Entries without a ButtonUIType component skip every check and are always shown.
                obj_Active.Add(obj_Totle[i]);
                obj_Totle[i].transform.parent = uiRoot;
            }
        }

        // Event buttons are appended in this fixed order, which sets their left-to-right positions
        // after the base buttons. A false flag leaves the button out of obj_Active without
        // changing whether it is active.
        if (GameActivities.Instance.CanAwardCharge) {
            AwardCharge.SetActive(true);
            obj_Active.Add(AwardCharge);
            AwardCharge.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanAwardCost) {
            AwardCost.SetActive(true);
            obj_Active.Add(AwardCost);
            AwardCost.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanOpBuy) {
            OpBuy.SetActive(true);
            obj_Active.Add(OpBuy);
            OpBuy.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanDailyCharge) {
            DailyCharge.SetActive(true);
            obj_Active.Add(DailyCharge);
            DailyCharge.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanBonus) {
            FuLi.SetActive(true);
            obj_Active.Add(FuLi);
            FuLi.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanLucky) {
            ZhuanPan.SetActive(true);
            obj_Active.Add(ZhuanPan);
            ZhuanPan.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanChargeGift) {
            PayGift.SetActive(true);
            obj_Active.Add(PayGift);
            PayGift.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanDoubleCost) {
            ShuangB.SetActive(true);
            obj_Active.Add(ShuangB);
            ShuangB.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanZaJinGuanCost) {
            ZaJinGuan.SetActive(true);
            obj_Active.Add(ZaJinGuan);
            ZaJinGuan.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanSingleBack) {
            eSingleReturn.SetActive(true);
            obj_Active.Add(eSingleReturn);
            eSingleReturn.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanFirstBack) {
            eFirstReturn.SetActive(true);
            obj_Active.Add(eFirstReturn);
            eFirstReturn.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanMystery) {
            eMesteryShop.SetActive(true);
            obj_Active.Add(eMesteryShop);
            eMesteryShop.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanSkillRef) {
            eRefSkill.SetActive(true);
            obj_Active.Add(eRefSkill);
            eRefSkill.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanPetEvo) {
            ePetEvo.SetActive(true);
            obj_Active.Add(ePetEvo);
            ePetEvo.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanPetAdv) {
            ePetAdvance.SetActive(true);
            obj_Active.Add(ePetAdvance);
            ePetAdvance.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanEquipment) {
            eEquipmentEvo.SetActive(true);
            obj_Active.Add(eEquipmentEvo);
            eEquipmentEvo.transform.parent = uiRoot;
        }
        if (GameActivities.Instance.CanStone) {
            ePerformWonder.SetActive(true);
            obj_Active.Add(ePerformWonder);
            ePerformWonder.transform.parent = uiRoot;
        }

        // PayCard depends on PELTERIA_Helper.GetKeyLock only on iPhone; on every other platform it
        // is always shown.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            if (PELTERIA_Helper.GetKeyLock()) {
                PayCard.SetActive(true);
                obj_Active.Add(PayCard);
                PayCard.transform.parent = uiRoot;
            }
            else {
                PayCard.SetActive(false);
            }
        }
        else {
            PayCard.SetActive(true);
            obj_Active.Add(PayCard);
            PayCard.transform.parent = uiRoot;
        }

        // FiveStar comes last; when FiveStarKeyLock is false it is neither added nor deactivated
        // here.
        if (InitData.Instance.FiveStarKeyLock) {
            FiveStar.SetActive(true);
            obj_Active.Add(FiveStar);
            FiveStar.transform.parent = uiRoot;
        }

        // Stays 0 when no button matches openType, so the first button is highlighted while
        // openType's page still opens.
        int index = 0;

        // Places each button at cellWidth * i, so the fourth (i = 3) sits at x = 315, and
        // activates it; if several buttons share openType, the last one wins.
        for (int i = 0; i < obj_Active.Count; i++) {
            obj_Active[i].transform.localPosition = cellWidth * i;
            obj_Active[i].SetActive(true);
            GameUI_Ctrl_ButtonUIType activeBtn = obj_Active[i].GetComponent<GameUI_Ctrl_ButtonUIType>();
            if (activeBtn != null && activeBtn.uiType.Equals(openType)) {
                index = i;
            }
        }

        //打开当前UI
        ChooseOpen(obj_Active[index]);

        // Opens by the requested type rather than the highlighted button's type, so a type with no
        // button still gets its page.
        OpenUiUseType(openType);
    }

    public void Close() {
        // Closes through MonoManager's by-name call to GameUI_HuoDong_All.Close, passing false and
        // null.
        MonoManager.Ins.InvokeDllMethod("GameUI_HuoDong_All", "Close", false, null);
    }

    /// <summary>
    /// Click handler for a strip icon. Clicking the button that is already chosen (same name) is
    /// ignored, so its page is not rebuilt.
    /// </summary>
    public void OnClickIcon(GameObject ob) {
        if (curChooseObj != null && curChooseObj.name.Equals(ob.name)) {
            return;
        }
        ChooseOpen(ob);
        GameUI_Ctrl_ButtonUIType btn = ob.GetComponent<GameUI_Ctrl_ButtonUIType>();
        OpenUiUseType(btn.uiType);
    }

    /// <summary>
    /// Each listed type first closes all UI through GameUI_MainManager and then instantiates that
    /// activity page through its singleton. Any other type, including NONE, does nothing and leaves
    /// the current page open.
    /// </summary>
    private void OpenUiUseType(GameUIType uiType) {
        switch (uiType) {
            case GameUIType.Game_Activity_Eat:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_Eat.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_NewCat:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_MiaoMiao.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_Sign:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_Sign.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_Eight:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Eight.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_TwoDay:
                GameUI_MainManager.CloseAllUI();
                Game_Con_TwoDay.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_PayCard:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_PayCard.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_Slot:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_Slot.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_AwardCharge:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_AwardCharge.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_AwardCost:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_AwardCost.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_OpBuy:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_OpBuy.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_DailyCharge:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_DailyCharge.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_FiveStar:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_FiveStar.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_FuLi:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Avtivity_FuLi.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_ZhuanPan:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Avtivity_ZhuanPan.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_PayGift:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_Paygift.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_ShuangB:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_ShuangB.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_ZaJinGuan:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_ZaJinGuan.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_SingleReturn:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_eSingleReturn.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_FirstReturn:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_eFirstReturn.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_MysteryShop:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_eMysteryShop.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_RefSkill:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_eRefSkill.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_PetEvolution:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_ePetEvolution.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_PetAdvance:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_ePetAdvance.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_EquipmentEvo:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_eEquipmentEvo.Ins.InstanceUIObj();
                break;
            case GameUIType.Game_Activity_PerformWonder:
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Activity_ePerformWonder.Ins.InstanceUIObj();
                break;
        }
    }

    /// <summary>
    /// Spring callback for GoNext and GoPre; recentering lets UICenterOnChild settle the strip on a
    /// button.
    /// </summary>
    private void OnDragFinish() {
        centerChild.Recenter();
    }

    /// <summary>
    /// Spring callback for ChooseOpen; by now curChooseObj already holds the new button, so the new
    /// button gets the chosen look.
    /// </summary>
    private void ChooseOpenFinish() {
        curChooseObj.OnChoose();
    }

    /// <summary>
    /// Springs the panel 105 units left on x with strength 16, which shifts every button one slot
    /// left.
    /// </summary>
    private void GoNext() {
        SpringPanel.Begin(panelRoot.gameObject, panelRoot.transform.localPosition - cellWidth, 16).onFinished = OnDragFinish;
    }

    private void GoPre() {
        SpringPanel.Begin(panelRoot.gameObject, panelRoot.transform.localPosition + cellWidth, 16).onFinished = OnDragFinish;
    }

    /// <summary>
    /// Scrolls so that ob lands where curChooseObj currently sits. For example, with the current
    /// button at x = 0 and ob at x = 315, dis.x is -315 and the panel springs 315 units left. Only
    /// x is kept, so the panel never moves vertically or in depth. The old button is unchosen at
    /// once, and the new one is chosen only when the spring finishes.
    /// </summary>
    private void ChooseOpen(GameObject ob) {
        // Choosing the same button again skips the scroll and just applies its chosen look again.
        if (curChooseObj.name.Equals(ob.name)) {
            curChooseObj.OnChoose();
            return;
        }
        Vector3 dis = curChooseObj.transform.localPosition - ob.transform.localPosition;
        dis.y = 0;
        dis.z = 0;
        SpringPanel.Begin(panelRoot.gameObject, panelRoot.transform.localPosition + dis, 16).onFinished = ChooseOpenFinish;

        curChooseObj.OnUnChoose();
        curChooseObj = ob.GetComponent<GameUI_Ctrl_HuoDong>();
    }
}
