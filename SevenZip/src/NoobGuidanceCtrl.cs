/*
 * Runs the new-player guided lessons. Each lesson is a child of GuidanceRoot whose name is a
 * NoobGuidanceName value and which carries a NoobGuidanceChildCtrl. ChooseNoobOpen checks game
 * state to drop, redirect or prepare a lesson, then shows the overlay and starts the lesson at
 * step 0 after a short wait. Game events subscribed in Awake, and the Txxxx step handlers, call
 * CurrentGuidanceNextStep; it ends the lesson when the child reports no further step. Some of
 * those handlers are called by method name, through the UIButtonMessage that CopyBtFun attaches or
 * through Invoke. A pending lesson id is saved per player name through PELTERIA_Helper so that
 * LoginCitySceneCheckIsOpenGuidance can resume it after a scene change, and IsBegin blocks resume
 * and level-up triggers while a lesson runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoobGuidanceCtrl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened controller; other code reaches the guide through
    /// this field.
    /// </summary>
    public static NoobGuidanceCtrl Instance;

    /// <summary>
    /// True from ChooseNoobOpen until the lesson ends, is broken off, or CloseTotalUIRoot runs.
    /// LoginCitySceneCheckIsOpenGuidance, OpenGameUICallBack, PlayerLevelUpCallBack and the nav and
    /// talk handlers all read it.
    /// </summary>
    [HideInInspector]
    public bool IsBegin;

    /// <summary>
    /// The one copied button on screen; CopyBtFun destroys the previous copy before making a new
    /// one, so there is never more than one.
    /// </summary>
    public GameObject CurrentCopyBt;

    /// <summary>
    /// Shown for two seconds between T1006 step 6 and step 7.
    /// </summary>
    public GameObject teamTempObj;

    /// <summary>
    /// Parent of every copied button; activated when a copy is made and deactivated again by
    /// DestroyCurrentCopyBt.
    /// </summary>
    public Transform CopyBtRoot;

    /// <summary>
    /// Turned on with the overlay in OpenTotalUIRoot and off by AotuHideBG, which leaves the rest
    /// of the lesson in place.
    /// </summary>
    public GameObject BG_hui;

    public NoobGuidanceDialogueCtrl Dialogue;

    public Transform GuidanceRoot;

    public GameObject TotalUIRoot;

    /// <summary>
    /// T2000Obj and T3000Obj are hidden whenever a lesson opens, and by T2000Click and T3000Click.
    /// </summary>
    public GameObject T2000Obj;

    public GameObject T3000Obj;

    /// <summary>
    /// The running lesson's controller. It is null before the first lesson and after
    /// BreakNoobGuidance; it is kept after a normal finish.
    /// </summary>
    private NoobGuidanceChildCtrl CurrentGuidance;

    /// <summary>
    /// One-shot flag set by T1005Step1Click and consumed by isOpenNoobMall.
    /// </summary>
    private bool OpenNoobMall;

    public bool isOpenNoobMall
    {
        get
        {
            // Reading the property consumes the flag: the first read after T1005Step1Click returns
            // true and clears it, and every read after that returns false until it is set again.
            if (OpenNoobMall)
            {
                OpenNoobMall = false;
                return true;
            }
            return OpenNoobMall;
        }
    }

    /// <summary>
    /// Team slot reported by the first-card-level-8 event; -1 means no slot. OpenGameUICallBack
    /// preselects it during T1118.
    /// </summary>
    private int CardLevel8Index = -1;

    /// <summary>
    /// Team slot index found by GetGuiSiIndex or GetGuiSiTongIndex; -1 means none. T1010 reuses a
    /// cached value and looks it up only when it is -1. T1106 and T1114 always look it up again.
    /// T1114 uses it as an index into GameTeam.Instance.teams.
    /// </summary>
    private int guisiId = -1;

    private void Awake()
    {
        // The nine subscriptions made in InitCallBack are removed in OnDestroy.
        Instance = this;
        InitCallBack();
    }

    private void Start()
    {
        // The handler removes itself on its first call, so only the first board close after Start
        // resumes guidance this way; later resumes go through ResetNoobGuidance.
        GameUI_CallBack.Instance.closeBoardCallBack += HandlecloseBoardCallBack;
    }

    /// <summary>
    /// Order matters here. Quest Rw10001 always opens T1003 and stops. Otherwise, on a zero sign
    /// count, the sign activity UI is popped by name, except at quest Rw10002 without
    /// LoginCtrl.PetSetting, which returns with nothing resumed. In every other case the saved
    /// lesson is then resumed, even when the popup was shown.
    /// </summary>
    private void HandlecloseBoardCallBack()
    {
        GameUI_CallBack.Instance.closeBoardCallBack -= HandlecloseBoardCallBack;
        if (GameQuestData.Instance.mainQuestID.Equals("Rw10001"))
        {
            ChooseNoobOpen("T1003");
            return;
        }
        if (ServerDailySign.Instance.currentSignCount == 0)
        {
            if (GameQuestData.Instance.mainQuestID.Equals("Rw10002") && !LoginCtrl.PetSetting)
            {
                return;
            }
            MonoManager.Ins.InvokeDllMethod("GameUI_Act_Tot", "PopActUIwithsign", true, new ParamData[0]);
        }
        LoginCitySceneCheckIsOpenGuidance();
    }

    /// <summary>
    /// The same decision as HandlecloseBoardCallBack without the unsubscribe, so it can be called
    /// any number of times.
    /// </summary>
    public void ResetNoobGuidance()
    {
        if (GameQuestData.Instance.mainQuestID.Equals("Rw10001"))
        {
            ChooseNoobOpen("T1003");
            return;
        }
        if (ServerDailySign.Instance.currentSignCount == 0)
        {
            if (GameQuestData.Instance.mainQuestID.Equals("Rw10002") && !LoginCtrl.PetSetting)
            {
                return;
            }
            MonoManager.Ins.InvokeDllMethod("GameUI_Act_Tot", "PopActUIwithsign", true, new ParamData[0]);
        }
        LoginCitySceneCheckIsOpenGuidance();
    }

    /// <summary>
    /// Outside the three battle scenes the saved lesson resumes at once. After a battle, a win
    /// dialogue is played first and the resume waits for OverBattleDialogueCallBack; with no
    /// dialogue the lesson resumes at once.
    /// </summary>
    public void CheckIsOpenNoob()
    {
        if (!HxSingleton<SceneManager>.Ins.TempScene.Equals("Battle_PVE") && !HxSingleton<SceneManager>.Ins.TempScene.Equals("Battle_AutoSkill") && !HxSingleton<SceneManager>.Ins.TempScene.Equals("Battle_Support"))
        {
            LoginCitySceneCheckIsOpenGuidance();
        }
        else if (!CheckWinBattleDialogue())
        {
            LoginCitySceneCheckIsOpenGuidance();
        }
    }

    public bool CheckWinBattleDialogue()
    {
        // All three must hold: a first field id is set, the last win was on that field, and it
        // earned at least one star. For example, winning the first field with 0 stars shows no
        // dialogue.
        if (!GameBattles.Instance.firstFieldId.Equals(string.Empty) && GameBattles.Instance.firstFieldId.Equals(GameBattles.Instance.winFieldId) && GameBattles.Instance.GetStar(GameBattles.Instance.winBattleId, GameBattles.Instance.winFieldId) > 0)
        {
            ClientDramaCtrl dialogById = ClientDramaData.Instance.GetDialogById(DramaOpenType.LEAVETASK, GameBattles.Instance.winFieldId);
            if (dialogById != null)
            {
                DialogueControl.instance.InstanceUIObj();
                DialogueControl.instance.SetupDialogueData(dialogById.talkId, string.Empty, OverBattleDialogueCallBack);
                // Returning true tells CheckIsOpenNoob that the resume has been handed to the
                // dialogue callback.
                return true;
            }
        }
        return false;
    }

    public void OverBattleDialogueCallBack(string parameter)
    {
        LoginCitySceneCheckIsOpenGuidance();
    }

    private void InitCallBack()
    {
        GameUI_CallBack.Instance.navOverCallBack += NavOverCheckGuiDanceIsGoNextStep;
        GameUI_CallBack.Instance.openBattleCallBack += OpenBattleCallBack;
        GameUI_CallBack.Instance.openEnterCityBtCallBack += OpenEnterCityBtCheckIsGoNextStep;
        GameUI_CallBack.Instance.finishNavCallBack += FinishCityNavCheckIsGoNextStep;
        GameUI_CallBack.Instance.finishTalkCallBack += FinishDialogueCheckGuiDance;
        GameUI_CallBack.Instance.finishMainQuestOKCallBack += FinishMainQuestCheckIsOpenGuiDance;
        ServerPlayer.Instance.serverUpdatePlayerLevelCallBack += PlayerLevelUpCallBack;
        GameUI_CallBack.Instance.gameUIOpenCallBack += OpenGameUICallBack;
        GameCards.Instance.gameFirstCardLevel8CallBack += HandlegameFirstCardLevel8CallBack;
    }

    /// <summary>
    /// The id is saved before the scene check. Outside City and FieldMap, T1118 waits for the next
    /// LoginCitySceneCheckIsOpenGuidance; inside them it opens now, and ChooseNoobOpen clears the
    /// saved id again.
    /// </summary>
    private void HandlegameFirstCardLevel8CallBack(int teamIndex)
    {
        PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1118");
        CardLevel8Index = teamIndex;
        if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
        {
            ChooseNoobOpen("T1118");
        }
    }

    private void OnDestroy()
    {
        // Must mirror InitCallBack one for one; a subscription added there without removal here
        // leaves the long-lived event holding this destroyed component.
        GameUI_CallBack.Instance.navOverCallBack -= NavOverCheckGuiDanceIsGoNextStep;
        GameUI_CallBack.Instance.openBattleCallBack -= OpenBattleCallBack;
        GameUI_CallBack.Instance.openEnterCityBtCallBack -= OpenEnterCityBtCheckIsGoNextStep;
        GameUI_CallBack.Instance.finishNavCallBack -= FinishCityNavCheckIsGoNextStep;
        GameUI_CallBack.Instance.finishTalkCallBack -= FinishDialogueCheckGuiDance;
        GameUI_CallBack.Instance.finishMainQuestOKCallBack -= FinishMainQuestCheckIsOpenGuiDance;
        ServerPlayer.Instance.serverUpdatePlayerLevelCallBack -= PlayerLevelUpCallBack;
        GameUI_CallBack.Instance.gameUIOpenCallBack -= OpenGameUICallBack;
        GameCards.Instance.gameFirstCardLevel8CallBack -= HandlegameFirstCardLevel8CallBack;
    }

    /// <summary>
    /// Clones the scene object found by BtName onto the guide layer, at the same screen spot, with
    /// clicks sent to funName on this object. BtName must name an active object, since
    /// GameObject.Find returns null otherwise and the next member access throws.
    /// </summary>
    public void CopyBtFun(string BtName, string funName)
    {
        DestroyCurrentCopyBt();
        Transform original = GameObject.Find(BtName).transform;
        Transform copy = UnityEngine.Object.Instantiate(original) as Transform;
        // The original's parent is used first so that localRotation and localScale are copied in
        // the original's space. Setting parent to CopyBtRoot then keeps that world placement.
        copy.parent = original.parent;
        copy.position = original.position;
        copy.localRotation = original.localRotation;
        copy.localScale = original.localScale;
        copy.parent = CopyBtRoot;
        Transform[] componentsInChildren = copy.GetComponentsInChildren<Transform>();
        // Every child moves to this controller's layer, so the camera that draws the guide draws
        // the whole copy.
        foreach (Transform child in componentsInChildren)
        {
            child.gameObject.layer = base.gameObject.layer;
        }
        copy.name = original.name;
        Camera originalCamera = NGUITools.FindCameraForLayer(original.gameObject.layer);
        Camera guideCamera = NGUITools.FindCameraForLayer(base.gameObject.layer);
        // The point goes through the original's camera to screen pixels and back through the guide
        // camera. For example, a button drawn at screen (400, 300) by the UI camera gets a copy
        // drawn at (400, 300) by the guide camera, even though the two cameras differ.
        Vector3 point = originalCamera.WorldToScreenPoint(copy.position);
        point = guideCamera.ScreenToWorldPoint(point);
        point.z = 0f;
        copy.position = point;
        Vector3 localPosition = copy.localPosition;
        localPosition.z = -5f;
        copy.localPosition = localPosition;
        // Only this variant resets the scale to one; CopyBtFun3DCamera keeps the scale carried
        // over from the original.
        copy.localScale = Vector3.one;
        // NGUI's UIButtonMessage calls functionName on target by name when the copy is clicked,
        // which is how most step handlers below are reached.
        UIButtonMessage buttonMessage = copy.gameObject.AddComponent<UIButtonMessage>();
        buttonMessage.target = base.gameObject;
        buttonMessage.functionName = funName;
        CurrentCopyBt = copy.gameObject;
        // The copy's parent is CopyBtRoot, so this shows the root that DestroyCurrentCopyBt hides.
        CurrentCopyBt.transform.parent.gameObject.SetActive(true);
    }

    public void CopyBtFun3DCamera(string BtName, string funName)
    {
        DestroyCurrentCopyBt();
        Transform original = GameObject.Find(BtName).transform;
        Transform copy = UnityEngine.Object.Instantiate(original) as Transform;
        copy.parent = original.parent;
        copy.position = original.position;
        copy.localRotation = original.localRotation;
        copy.localScale = original.localScale;
        copy.parent = CopyBtRoot;
        Transform[] componentsInChildren = copy.GetComponentsInChildren<Transform>();
        foreach (Transform child in componentsInChildren)
        {
            child.gameObject.layer = base.gameObject.layer;
        }
        copy.name = original.name;
        Camera originalCamera = NGUITools.FindCameraForLayer(original.gameObject.layer);
        Camera guideCamera = NGUITools.FindCameraForLayer(base.gameObject.layer);
        Vector3 point = originalCamera.WorldToScreenPoint(copy.position);
        point = guideCamera.ScreenToWorldPoint(point);
        point.z = 0f;
        copy.position = point;
        Vector3 localPosition = copy.localPosition;
        localPosition.z = -5f;
        copy.localPosition = localPosition;
        UIButtonMessage buttonMessage = copy.gameObject.AddComponent<UIButtonMessage>();
        buttonMessage.target = base.gameObject;
        buttonMessage.functionName = funName;
        CurrentCopyBt = copy.gameObject;
        CurrentCopyBt.transform.parent.gameObject.SetActive(true);
        // A copy taken from a scroll list would still drag that list's panel; disabling
        // UIDragPanelContents leaves it only as a click target.
        if (CurrentCopyBt.GetComponent<UIDragPanelContents>() != null)
        {
            CurrentCopyBt.GetComponent<UIDragPanelContents>().enabled = false;
        }
    }

    public void DestroyCurrentCopyBt()
    {
        if (CurrentCopyBt != null)
        {
            // Both objects are deactivated before Destroy, because Destroy takes effect only at
            // the end of the frame. The field is nulled so that repeat calls do nothing.
            CurrentCopyBt.transform.parent.gameObject.SetActive(false);
            CurrentCopyBt.SetActive(false);
            UnityEngine.Object.Destroy(CurrentCopyBt);
            CurrentCopyBt = null;
        }
    }

    public void InitDialogue(string dialogueId, Vector3 pos, bool isShowBreak)
    {
        Dialogue.InitDialogue(dialogueId, pos, isShowBreak);
    }

    public void HideDialogue()
    {
        Dialogue.DialogueClear();
    }

    /// <summary>
    /// Reads and then clears the saved id, so an id is used up even when IsBegin is already true
    /// and nothing opens. An empty id or "NULL" means none is pending. In that case the GodTrigger
    /// UI opens if ServerInfect triggers; otherwise, on FieldMap after one of the three battle
    /// scenes and with the lobby observer absent or not clicked, the battle UI opens. Returns true
    /// only when a lesson was started.
    /// </summary>
    public bool LoginCitySceneCheckIsOpenGuidance()
    {
        string noobGuidanceId = PELTERIA_Helper.GetNoobGuidanceId(GamePlayer.Instance.data.playerName);
        PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, string.Empty);
        if (noobGuidanceId.Equals(string.Empty) || noobGuidanceId.Equals("NULL"))
        {
            if (ServerInfect.Instance.Trigger)
            {
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_GodTrigger.Ins.InstanceUIObj();
            }
            else if (HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap") && (LobbySceneObserver.Ins == null || !LobbySceneObserver.Ins.isClicked) && (HxSingleton<SceneManager>.Ins.TempScene.Equals("Battle_PVE") || HxSingleton<SceneManager>.Ins.TempScene.Equals("Battle_Support") || HxSingleton<SceneManager>.Ins.TempScene.Equals("Battle_AutoSkill")))
            {
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_Battle.Ins.InstanceUIObj();
                return false;
            }
            return false;
        }
        if (!IsBegin)
        {
            ChooseNoobOpen(noobGuidanceId);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Main entry for starting a lesson. It clears the saved id, applies per-id rules that may
    /// return early or swap the id, then opens the GuidanceRoot child with that name.
    /// </summary>
    public void ChooseNoobOpen(string noobId)
    {
        PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, string.Empty);
        // T1006 is dropped when team slot 1 already holds a card; T1115 is dropped when item
        // it_box006 is missing or its count is 0 or less.
        if ((noobId.Equals("T1006") && GameTeam.Instance.teams[1].card != null) || (noobId.Equals("T1115") && (GameItemData.Instance.GetItem("it_box006") == null || GameItemData.Instance.GetItem("it_box006").count <= 0)))
        {
            return;
        }
        if (noobId.Equals("T1115"))
        {
            GameItemData.Instance.BoxFirst();
        }
        else if (noobId.Equals("T1104"))
        {
            GameUI_Con_Avtivity_TotleUI.Ins.curType = GameUIType.Game_Activity_NewCat;
        }
        else if (noobId.Equals("T1117"))
        {
            GameUI_Con_Avtivity_TotleUI.Ins.curType = GameUIType.Game_Activity_Eight;
        }
        else if (noobId.Equals("T1119"))
        {
            GameUI_Con_Avtivity_TotleUI.Ins.curType = GameUIType.Game_Activity_Sign;
        }
        else if (noobId.Equals("T1005"))
        {
            // T1005 is swapped for T1006 when the normal gacha has time left or its count exceeds
            // garcha_10_times; the lesson is dropped if slot 1 already has a card. For example, a
            // count of 12 against a config of 10 fails the check 12 <= 10 and leads to the swap.
            if (GameGacha.Instance.datas[GachaType.NORMAL].leftTime > 0 || !((float)GameGacha.Instance.datas[GachaType.NORMAL].count <= ClientBaseConfig.Instance.data.garcha_10_times))
            {
                if (GameTeam.Instance.teams[1].card == null)
                {
                    noobId = "T1006";
                }
                else
                {
                    return;
                }
            }
        }
        else if (noobId.Equals("T1010"))
        {
            // Reuses the slot found by T1009Step4Click when one is set; T1010 is dropped when no
            // slot is found.
            if (guisiId == -1)
            {
                guisiId = GameTeam.Instance.GetGuiSiIndex();
            }
            if (guisiId == -1)
            {
                return;
            }
        }
        else if (noobId.Equals("T1106"))
        {
            guisiId = GameTeam.Instance.GetGuiSiTongIndex();
            if (guisiId == -1)
            {
                return;
            }
        }
        else if (noobId.Equals("T1114"))
        {
            guisiId = GameTeam.Instance.GetGuiSiTongIndex();
            if (guisiId == -1)
            {
                return;
            }
        }
        else if (noobId.Equals("T1110"))
        {
            // With time left on the good gacha, T1110 becomes T1111 when slot 0 is empty and is
            // dropped otherwise.
            if (GameGacha.Instance.datas[GachaType.GOOD].leftTime > 0)
            {
                if (GameTeam.Instance.teams[0].card == null)
                {
                    noobId = "T1111";
                }
                else
                {
                    return;
                }
            }
        }
        else if (noobId.Equals("T1008") && HxSingleton<SceneManager>.Ins.NowScene.Equals("City"))
        {
            return;
        }
        else if (noobId.Equals("T1009") && HxSingleton<SceneManager>.Ins.NowScene.Equals("City"))
        {
            // In City, T1009 itself is not opened. The Ba10001 clear award is requested, and
            // HandleFirstBattleClearAwardCallBack opens T1010 when the reply arrives.
            ServerBattle.Instance.GetBattleClearAward("Ba10001");
            ServerBattle.Instance.getBattleClearAwardCallBack += HandleFirstBattleClearAwardCallBack;
            return;
        }
        else if (noobId.Equals("T1101") && GamePlayer.Instance.data.playerLevel >= 7)
        {
            return;
        }
        // Enum.Parse throws if noobId is not a NoobGuidanceName member. A missing child is logged
        // and returns before any state changes.
        NoobGuidanceName noobGuidanceName = (NoobGuidanceName)Enum.Parse(typeof(NoobGuidanceName), noobId);
        Transform guidance = GuidanceRoot.FindChild(noobId);
        if (guidance == null)
        {
            Debug.LogError(Enum.GetName(typeof(NoobGuidanceName), noobGuidanceName) + " is not in Child");
            return;
        }
        if (T2000Obj.activeSelf)
        {
            T2000Obj.SetActive(false);
        }
        if (T3000Obj.activeSelf)
        {
            T3000Obj.SetActive(false);
        }
        // The overlay becomes active and is pushed to local z -2000 each time a lesson opens.
        IsBegin = true;
        SetRootPosFar();
        OpenTotalUIRoot();
        // The previous lesson's steps are hidden before CurrentGuidance is replaced, so two
        // lessons never show at once.
        if (CurrentGuidance != null)
        {
            CurrentGuidance.HideAllStep();
        }
        CurrentGuidance = guidance.GetComponent<NoobGuidanceChildCtrl>();
        MainQuestUICtrl.instance.CloseAndOpenNoobEff(false);
        // T3000 keeps the open UI; every other lesson closes all UI when the UI manager exists.
        if (GameUI_MainManager.uiManager != null && !noobId.Equals("T3000"))
        {
            GameUI_MainManager.CloseAllUI();
        }
        // The lesson does not begin in this call; CheckMainQuest starts it after a wait.
        StartCoroutine(CheckMainQuest(guidance, noobGuidanceName));
    }

    private void HandleFirstBattleClearAwardCallBack(List<GetItemCtrl> ctrl, string battleId)
    {
        // Unsubscribes first so that this chain into T1010 happens once per request.
        ServerBattle.Instance.getBattleClearAwardCallBack -= HandleFirstBattleClearAwardCallBack;
        ChooseNoobOpen("T1010");
    }

    /// <summary>
    /// Runs when a game UI opens during a lesson. It lowers the down menu and, at step 0 of T1010,
    /// T1106 or T1114, preselects the slot in guisiId. Then it advances one step after a short
    /// wait. There are exceptions: T1009 and T1113 do not advance, T1115 takes the half-second
    /// path, and T1114 with a card at level 8 or above jumps with ADDGuiDanceStep(6) instead of
    /// advancing.
    /// </summary>
    public void OpenGameUICallBack()
    {
        if (!IsBegin)
        {
            return;
        }
        string noobGuidanceId = PELTERIA_Helper.GetNoobGuidanceId(GamePlayer.Instance.data.playerName);
        if (noobGuidanceId.Equals(string.Empty) && CurrentGuidance == null)
        {
            return;
        }
        GameUI_DownMenu.Ins.Low();
        if (CurrentGuidance.name.Equals("T1010") && CurrentGuidance.CurrentStep == 0 && guisiId != -1)
        {
            GameUI_GameZhengRong.Ins.ChooseIndexPet(guisiId);
        }
        else if (CurrentGuidance.name.Equals("T1106") && CurrentGuidance.CurrentStep == 0 && guisiId != -1)
        {
            GameUI_GameZhengRong.Ins.ChooseIndexPet(guisiId);
        }
        else
        {
            if (CurrentGuidance.name.Equals("T1009") || CurrentGuidance.name.Equals("T1113"))
            {
                return;
            }
            if (CurrentGuidance.name.Equals("T1114") && CurrentGuidance.CurrentStep == 0 && guisiId != -1)
            {
                GameUI_GameZhengRong.Ins.ChooseIndexPet(guisiId);
                // The lessons before it have already leveled this card, so the level-up steps are
                // skipped.
                if (GameTeam.Instance.teams[guisiId].card.level >= 8)
                {
                    CurrentGuidance.ADDGuiDanceStep(6);
                    return;
                }
            }
            else
            {
                if (CurrentGuidance.name.Equals("T1115"))
                {
                    WaitOneSecondNext();
                    return;
                }
                if (CurrentGuidance.name.Equals("T1118") && CardLevel8Index != -1)
                {
                    GameUI_GameZhengRong.Ins.ChooseIndexPet(CardLevel8Index);
                }
            }
        }
        NextFrameGoNextStep();
    }

    private IEnumerator CheckMainQuest(Transform tempTran, NoobGuidanceName type)
    {
        // Waits one frame's deltaTime in seconds, then restarts the child at step 0, so a reopened
        // lesson always starts from its beginning.
        yield return new WaitForSeconds(Time.deltaTime);
        CurrentGuidance.CurrentStep = 0;
        CurrentGuidance.BeginNoobGuidance();
        IsBegin = true;
    }

    public void FinishMainQuestCheckIsOpenGuiDance(string questId)
    {
        // T1119 opens only when all four hold: in City, award state false, the finished quest is
        // Rw10002, and the sign count is zero.
        if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") && !ServerQuest.Instance.GetAwardState && questId.Equals("Rw10002") && ServerDailySign.Instance.currentSignCount == 0)
        {
            ChooseNoobOpen("T1119");
        }
    }

    public void NavOverCheckGuiDanceIsGoNextStep(string quesid)
    {
        // Unlike the city-nav and talk handlers, this advances for any quest id while a lesson
        // runs.
        if (IsBegin && CurrentGuidance != null)
        {
            CurrentGuidanceNextStep();
        }
    }

    public void OpenBattleCallBack(string battle)
    {
        string questId = MainQuestUICtrl.instance.questID;
        // Quests Rw10003 to Rw10011 open T3000 for any battle; the second group opens it only for
        // battle Ba10002.
        if (questId.Equals("Rw10003") || questId.Equals("Rw10004") || questId.Equals("Rw10005") || questId.Equals("Rw10006") || questId.Equals("Rw10007") || questId.Equals("Rw10008") || questId.Equals("Rw10009") || questId.Equals("Rw10010") || questId.Equals("Rw10011"))
        {
            ChooseNoobOpen("T3000");
        }
        else if (questId.Equals("Rw10014") || questId.Equals("Rw10015") || questId.Equals("Rw10016") || questId.Equals("Rw10017") || questId.Equals("Rw10018") || questId.Equals("Rw10020"))
        {
            if (battle.Equals("Ba10002"))
            {
                ChooseNoobOpen("T3000");
            }
        }
    }

    public void OpenEnterCityBtCheckIsGoNextStep()
    {
    }

    public void FinishCityNavCheckIsGoNextStep(string questId)
    {
        // This advances only while a lesson runs and only for the event of quest Rw10001.
        if (IsBegin && questId.Equals("Rw10001"))
        {
            CurrentGuidanceNextStep();
        }
    }

    public void FinishDialogueCheckGuiDance(string questId)
    {
        if (IsBegin && questId.Equals("Rw10002"))
        {
            CurrentGuidanceNextStep();
        }
    }

    /// <summary>
    /// Also hides BG_hui; AutoHideCurrentNoob leaves it up. Both keep IsBegin and CurrentGuidance,
    /// so an event handler can advance the same lesson later.
    /// </summary>
    public void AotuHideBG()
    {
        BG_hui.SetActive(false);
        HideDialogue();
        CurrentGuidance.HideCurrentStepRoot();
        DestroyCurrentCopyBt();
    }

    public void AutoHideCurrentNoob()
    {
        HideDialogue();
        CurrentGuidance.HideCurrentStepRoot();
        DestroyCurrentCopyBt();
    }

    public void NextFrameGoNextStep()
    {
        // Waits one frame's deltaTime in seconds before advancing, so the step shown next runs
        // after the current click or event finishes.
        StartCoroutine(IEGoNextStep(Time.deltaTime));
    }

    private IEnumerator IEGoNextStep(float time)
    {
        yield return new WaitForSeconds(time);
        CurrentGuidanceNextStep();
    }

    /// <summary>
    /// Hides the copy and the current step at once, then advances after 0.5 seconds.
    /// </summary>
    public void WaitOneSecondNext()
    {
        DestroyCurrentCopyBt();
        CurrentGuidance.HideCurrentStepRoot();
        StartCoroutine(IEGoNextStep(0.5f));
    }

    public void T1005Step1Click()
    {
        // Hides the step without advancing; isOpenNoobMall returns true once for this.
        OpenNoobMall = true;
        AutoHideCurrentNoob();
    }

    public void T1005Step2Click()
    {
        DestroyCurrentCopyBt();
        CurrentGuidance.HideCurrentStepRoot();
        StartCoroutine(IEGoNextStep(0.5f));
    }

    public void T1005Step2ClickAddCallBack()
    {
        // MallOpenCallBack removes itself, so it reacts to one mall effect-button open.
        GameUI_Mall.instance.effectButtonOpenCallBack += MallOpenCallBack;
        AotuHideBG();
    }

    public void T1005Step31Click()
    {
        DestroyCurrentCopyBt();
    }

    public void MallOpenCallBack()
    {
        GameUI_Mall.instance.effectButtonOpenCallBack -= MallOpenCallBack;
        // Saves T1006 or T1111 as pending before advancing, so the follow-up lesson survives if
        // the player leaves before T1005Step3Click.
        if (CurrentGuidance.name.Equals("T1005") && GameTeam.Instance.teams[1].card == null)
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1006");
        }
        else if (GameTeam.Instance.teams[0].card == null && CurrentGuidance.name.Equals("T1110"))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1111");
        }
        NextFrameGoNextStep();
    }

    public void T1005Step3Click()
    {
        // Chains into T1006 or T1111; otherwise this lesson advances. Closing first hides the old
        // lesson's steps and copy before ChooseNoobOpen sets up the new one. The id saved here is
        // cleared again at once by ChooseNoobOpen.
        if (GameTeam.Instance.teams[1].card == null && CurrentGuidance.name.Equals("T1005"))
        {
            IsBegin = false;
            CloseTotalUIRoot();
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1006");
            ChooseNoobOpen("T1006");
        }
        else if (GameTeam.Instance.teams[0].card == null && CurrentGuidance.name.Equals("T1110"))
        {
            IsBegin = false;
            CloseTotalUIRoot();
            ChooseNoobOpen("T1111");
        }
        else
        {
            NextFrameGoNextStep();
        }
    }

    public void T1006Step4Click()
    {
        GameUI_MainManager.uiManager.NewPlayerUIChoose(NewPlayerHelpUIChooseType.BAG_PAT_FIRST);
        NextFrameGoNextStep();
    }

    public void T1006Step6Click()
    {
        teamTempObj.SetActive(true);
        AutoHideCurrentNoob();
        // T1006Step7Click runs by name after 2 seconds; it hides teamTempObj and advances.
        Invoke("T1006Step7Click", 2f);
    }

    public void T1006Step7Click()
    {
        teamTempObj.SetActive(false);
        NextFrameGoNextStep();
    }

    public void T1101Step4Click()
    {
        // Advances once, after the server confirms the explore-critical upgrade.
        ServerExplore.Instance.upgradeExploreCriticalOKCallBack += ExploreCritOK;
        AotuHideBG();
    }

    public void ExploreCritOK()
    {
        ServerExplore.Instance.upgradeExploreCriticalOKCallBack -= ExploreCritOK;
        NextFrameGoNextStep();
    }

    public bool ChooseCritOrExplore()
    {
        // True when no crit has been used and at least 6 gems are held. For example, critCount 0
        // with 6 gems gives true, and 5 gems gives false.
        return ServerExplore.Instance.critCount < 1 && GamePlayer.Instance.data.gem >= 6;
    }

    private void T1009Step2Click()
    {
        // Advances when the battle award UI next opens.
        GameUI_CallBack.Instance.openBattleAwardUICallBack += HandleopenBattleAwardUICallBack;
        AutoHideCurrentNoob();
    }

    private void HandleopenBattleAwardUICallBack()
    {
        GameUI_CallBack.Instance.openBattleAwardUICallBack -= HandleopenBattleAwardUICallBack;
        NextFrameGoNextStep();
    }

    private void T1009Step4Click()
    {
        // A fresh lookup each time. A found slot is kept in guisiId, so the T1010 branch of
        // ChooseNoobOpen uses it without looking again.
        guisiId = -1;
        guisiId = GameTeam.Instance.GetGuiSiIndex();
        if (guisiId >= 0)
        {
            IsBegin = false;
            CloseTotalUIRoot();
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1010");
            ChooseNoobOpen("T1010");
        }
        else
        {
            NextFrameGoNextStep();
        }
    }

    private void T1010Step4Click()
    {
        NextFrameGoNextStep();
    }

    private void T1101Step2Click()
    {
        // HandlecityExploreMoveOverCallBack decides between advancing and starting T1110.
        GameUI_CallBack.Instance.cityExploreMoveOverCallBack += HandlecityExploreMoveOverCallBack;
        AutoHideCurrentNoob();
    }

    private void HandlecityExploreMoveOverCallBack()
    {
        // This handler stays subscribed only until it fires once. At exactly level 7 the
        // level-7 lesson T1110 then starts after 1.5 seconds; at any other level the current
        // lesson moves on.
        if (GamePlayer.Instance.data.playerLevel == 7)
        {
            GameUI_CallBack.Instance.cityExploreMoveOverCallBack -= HandlecityExploreMoveOverCallBack;
            Invoke("BeginT1110Noob", 1.5f);
        }
        else
        {
            GameUI_CallBack.Instance.cityExploreMoveOverCallBack -= HandlecityExploreMoveOverCallBack;
            WaitOneSecondNext();
        }
    }

    /// <summary>
    /// Reached by Invoke; clears this lesson first so that T1110 opens from a closed overlay.
    /// </summary>
    private void BeginT1110Noob()
    {
        IsBegin = false;
        CloseTotalUIRoot();
        ChooseNoobOpen("T1110");
    }

    /// <summary>
    /// Like T1009Step4Click, but it uses GetGuiSiTongIndex and chains into T1114.
    /// </summary>
    private void T1113Step4Click()
    {
        guisiId = -1;
        guisiId = GameTeam.Instance.GetGuiSiTongIndex();
        if (guisiId >= 0)
        {
            IsBegin = false;
            CloseTotalUIRoot();
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1114");
            ChooseNoobOpen("T1114");
        }
        else
        {
            NextFrameGoNextStep();
        }
    }

    private void T1114Step5Click()
    {
        // Only subscribes; the step stays visible until a card update succeeds, then
        // CardUpdrateOKCallBack advances once.
        GameCards.Instance.gameUpdateCardOKCallBack += CardUpdrateOKCallBack;
    }

    private void CardUpdrateOKCallBack(int val)
    {
        GameCards.Instance.gameUpdateCardOKCallBack -= CardUpdrateOKCallBack;
        NextFrameGoNextStep();
    }

    private void T1114Step7Click()
    {
        // When the first skill of the slot in guisiId is locked, advancing waits for the unlock
        // event. Otherwise CurrentStep rises by one without NextGuidanceStep, so no step is shown
        // from here.
        if (GameTeam.Instance.teams[guisiId].card.skills[0].beLock)
        {
            AutoHideCurrentNoob();
            GameCards.Instance.gameUnLockSkillOKCallBack += HandlegameUnLockSkillOKCallBack;
            return;
        }
        AutoHideCurrentNoob();
        CurrentGuidance.CurrentStep++;
    }

    private void HandlegameUnLockSkillOKCallBack(int index)
    {
        GameCards.Instance.gameUnLockSkillOKCallBack -= HandlegameUnLockSkillOKCallBack;
        NextFrameGoNextStep();
    }

    public void T1100Step2Click()
    {
        // Advances once, after the level-up prices are granted.
        GameLevelUp.Instance.gameGetLevelUpPricesOKCallBack += GetAwardOver;
    }

    public void GetAwardOver(List<GetItemCtrl> ctrl)
    {
        GameLevelUp.Instance.gameGetLevelUpPricesOKCallBack -= GetAwardOver;
        NextFrameGoNextStep();
    }

    public void T1100Step6Click()
    {
        // With team slot 1 empty this lesson is replaced by T1006; otherwise it advances.
        if (GameTeam.Instance.teams[1].card == null)
        {
            IsBegin = false;
            CloseTotalUIRoot();
            ChooseNoobOpen("T1006");
        }
        else
        {
            NextFrameGoNextStep();
        }
    }

    public void T1009Step3Click()
    {
        // Advances once, after the next battle clear award reply.
        ServerBattle.Instance.getBattleClearAwardCallBack += HandlegetBattleClearAwardCallBack;
    }

    private void HandlegetBattleClearAwardCallBack(List<GetItemCtrl> ctrl, string getBattleId)
    {
        ServerBattle.Instance.getBattleClearAwardCallBack -= HandlegetBattleClearAwardCallBack;
        NextFrameGoNextStep();
    }

    private void T1115Step4ClickUseBox()
    {
        // After the box is used the next step comes 0.5 seconds later.
        GameItemData.Instance.gameUseItemOKCallBack += UseItemCallBack;
        AutoHideCurrentNoob();
    }

    private void UseItemCallBack(List<GetItemCtrl> drops, int st, int sp)
    {
        GameItemData.Instance.gameUseItemOKCallBack -= UseItemCallBack;
        WaitOneSecondNext();
    }

    private void T1115Step5Click()
    {
        // Ends T1115 and opens T1116.
        IsBegin = false;
        CloseTotalUIRoot();
        ChooseNoobOpen("T1116");
    }

    private void T1116Step2Click()
    {
        // The step is hidden before subscribing; it advances 0.5 seconds after the auto-equip
        // event.
        AutoHideCurrentNoob();
        GameTeam.Instance.gameAutoInstallEquipmentOKCallBack += HandlegameAutoInstallEquipmentOKCallBack;
    }

    private void HandlegameAutoInstallEquipmentOKCallBack()
    {
        GameTeam.Instance.gameAutoInstallEquipmentOKCallBack -= HandlegameAutoInstallEquipmentOKCallBack;
        WaitOneSecondNext();
    }

    private void T1119Step2Click()
    {
        // Advances 0.5 seconds after the daily sign-in reply.
        ServerDailySign.Instance.dailySigninCallBack += HandledailySigninCallBack;
    }

    private void HandledailySigninCallBack(List<GetItemCtrl> ctrl)
    {
        ServerDailySign.Instance.dailySigninCallBack -= HandledailySigninCallBack;
        WaitOneSecondNext();
    }

    private void T1119Step3Click()
    {
        // Ends T1119 and opens T2000, which T2000Click later closes.
        IsBegin = false;
        CloseTotalUIRoot();
        ChooseNoobOpen("T2000");
    }

    public void T1102Step1Click()
    {
        AutoHideCurrentNoob();
        // The list's display event advances the step. When GameUI_GameBattleList.Ins is null no
        // handler is added here.
        if (GameUI_GameBattleList.Ins != null)
        {
            GameUI_GameBattleList.Ins.displayBattleListCallBack += OpenBattleListCallBack;
        }
    }

    public void T1102Step3ClickAddCallBack()
    {
        GameUI_Mall.instance.effectButtonOpenCallBack += EffButtonOpenCallBack;
        AotuHideBG();
    }

    public void EffButtonOpenCallBack()
    {
        GameUI_Mall.instance.effectButtonOpenCallBack -= EffButtonOpenCallBack;
        // Clears the saved id before advancing, so the next resume opens nothing from this lesson.
        PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, string.Empty);
        NextFrameGoNextStep();
    }

    public void OpenBattleListCallBack()
    {
        if (GameUI_GameBattleList.Ins != null)
        {
            GameUI_GameBattleList.Ins.displayBattleListCallBack -= OpenBattleListCallBack;
        }
        NextFrameGoNextStep();
    }

    public void T1102Step2Click()
    {
        WaitOneSecondNext();
    }

    private void T1108Step1Click()
    {
        AutoHideCurrentNoob();
        // Sets a static flag on GameUI_GameActivityQuest after hiding the step.
        GameUI_GameActivityQuest.isOpenNoob = true;
    }

    /// <summary>
    /// Ignored while a lesson runs. Otherwise the new level is compared with each feature's open
    /// level in a fixed order, and only the first match counts. Its lesson id is saved, then opened
    /// now in City or FieldMap, or left for the next resume elsewhere. If two features open at the
    /// same level, only the earlier one in this chain gets its lesson. With no match, the
    /// GodTrigger UI opens in City or FieldMap when ServerInfect triggers.
    /// </summary>
    public void PlayerLevelUpCallBack(int level)
    {
        if (IsBegin)
        {
            return;
        }
        if (level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Activity_NewCat))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1104");
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
            {
                ChooseNoobOpen("T1104");
            }
        }
        else if (level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Rank))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1103");
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
            {
                ChooseNoobOpen("T1103");
            }
        }
        else if (level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Pet_Second))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1110");
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
            {
                ChooseNoobOpen("T1110");
            }
        }
        else if (level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Melt))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1011");
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
            {
                ChooseNoobOpen("T1011");
            }
        }
        else if (level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Pet_Potential))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1105");
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
            {
                ChooseNoobOpen("T1105");
            }
        }
        else if (level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Pet_Stage))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1106");
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
            {
                ChooseNoobOpen("T1106");
            }
        }
        else if (level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_FuBen_Tower))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1107");
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
            {
                ChooseNoobOpen("T1107");
            }
        }
        else if (level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Cultivate_Medal))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1108");
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
            {
                ChooseNoobOpen("T1108");
            }
        }
        else if (level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Cultivate_PetEducate))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1112");
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
            {
                ChooseNoobOpen("T1112");
            }
        }
        else if (level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Cultivate_PetTree))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1102");
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
            {
                ChooseNoobOpen("T1102");
            }
        }
        else if (level == ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Activity_Eight))
        {
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, "T1117");
            if (HxSingleton<SceneManager>.Ins.NowScene.Equals("City") || HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap"))
            {
                ChooseNoobOpen("T1117");
            }
        }
        else
        {
            if (IsBegin || !ServerInfect.Instance.Trigger || (!HxSingleton<SceneManager>.Ins.NowScene.Equals("City") && !HxSingleton<SceneManager>.Ins.NowScene.Equals("FieldMap")))
            {
                return;
            }
            GameUI_MainManager.CloseAllUI();
            GameUI_Con_GodTrigger.Ins.InstanceUIObj();
        }
    }

    public void T1103Step1Click()
    {
        AutoHideCurrentNoob();
    }

    public void T1103Step2Click()
    {
        NextFrameGoNextStep();
    }

    /// <summary>
    /// Ends the lesson directly, without CurrentGuidanceNextStep, and clears the saved id.
    /// </summary>
    public void T2000Click()
    {
        IsBegin = false;
        T2000Obj.SetActive(false);
        PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, string.Empty);
        CloseTotalUIRoot();
    }

    public void T3000Click()
    {
        IsBegin = false;
        T3000Obj.SetActive(false);
        PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, string.Empty);
        CloseTotalUIRoot();
    }

    public void T1107Step3Click()
    {
        AutoHideCurrentNoob();
        GameUI_GameCopter.instance.startCopterOkCallBack += HandlestartCopterOkCallBack;
    }

    private void HandlestartCopterOkCallBack()
    {
        GameUI_GameCopter.instance.startCopterOkCallBack -= HandlestartCopterOkCallBack;
        NextFrameGoNextStep();
    }

    public void T1106Step2Click()
    {
        GameCards.Instance.gameAdvancedCardOKCallBack += HandlegameAdvancedCardOKCallBack;
        AutoHideCurrentNoob();
    }

    private void HandlegameAdvancedCardOKCallBack(int stage)
    {
        GameCards.Instance.gameAdvancedCardOKCallBack -= HandlegameAdvancedCardOKCallBack;
        NextFrameGoNextStep();
    }

    public void T1006Step9Click()
    {
        GameUI_CallBack.Instance.skillRotateOverCallBack += HandleskillRotateOverCallBack;
        AotuHideBG();
    }

    private void HandleskillRotateOverCallBack()
    {
        GameUI_CallBack.Instance.skillRotateOverCallBack -= HandleskillRotateOverCallBack;
        NextFrameGoNextStep();
    }

    public void T1105Step5Click()
    {
        AutoHideCurrentNoob();
        GameUI_CallBack.Instance.gamePetPotentialCallBack += HandlegamePetPotentialCallBack;
    }

    private void HandlegamePetPotentialCallBack()
    {
        GameUI_CallBack.Instance.gamePetPotentialCallBack -= HandlegamePetPotentialCallBack;
        StartCoroutine(IEGoNextStep(0.3f));
    }

    private void T1112Step4Click()
    {
        GameUI_MainManager.uiManager.NewPlayerUIChoose(NewPlayerHelpUIChooseType.BAG_PET_FIRST_EDUCATE);
        NextFrameGoNextStep();
    }

    public void CurrentGuidanceNextStep()
    {
        // NextGuidanceStep returning false means the lesson has no step left. The lesson is then
        // torn down, the saved id cleared, the quest effect shown again, and the GodTrigger UI
        // opened when ServerInfect triggers. On true the lesson simply stays on its new step.
        if (!CurrentGuidance.NextGuidanceStep())
        {
            IsBegin = false;
            CloseTotalUIRoot();
            PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, string.Empty);
            MainQuestUICtrl.instance.CloseAndOpenNoobEff(true);
            if (ServerInfect.Instance.Trigger)
            {
                GameUI_MainManager.CloseAllUI();
                GameUI_Con_GodTrigger.Ins.InstanceUIObj();
            }
        }
    }

    public void BreakNoobGuidance()
    {
        IsBegin = false;
        PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName, string.Empty);
        // The child tears itself down through BreakGuidance. CurrentGuidance is nulled before
        // CloseTotalUIRoot, so HideAllStep is not called on it again.
        CurrentGuidance.BreakGuidance();
        CurrentGuidance = null;
        CloseTotalUIRoot();
        MainQuestUICtrl.instance.CloseAndOpenNoobEff(true);
        if (ServerInfect.Instance.Trigger)
        {
            GameUI_MainManager.CloseAllUI();
            GameUI_Con_GodTrigger.Ins.InstanceUIObj();
        }
    }

    /// <summary>
    /// The overlay and BG_hui always come on together; the other paths turn BG_hui off on their
    /// own.
    /// </summary>
    private void OpenTotalUIRoot()
    {
        TotalUIRoot.SetActive(true);
        BG_hui.SetActive(true);
    }

    /// <summary>
    /// Does not clear the saved id or CurrentGuidance, so a chained ChooseNoobOpen can follow it.
    /// High undoes the Low from OpenGameUICallBack.
    /// </summary>
    public void CloseTotalUIRoot()
    {
        if (CurrentGuidance != null)
        {
            CurrentGuidance.HideAllStep();
        }
        IsBegin = false;
        GameUI_DownMenu.Ins.High();
        TotalUIRoot.SetActive(false);
        DestroyCurrentCopyBt();
        HideDialogue();
    }

    private void SetRootPosFar()
    {
        // Used each time a lesson opens, so the guide root sits at local z -2000.
        base.transform.localPosition = new Vector3(0f, 0f, -2000f);
    }

    private void RestRootPos()
    {
        base.transform.localPosition = new Vector3(0f, 0f, -275f);
    }
}
