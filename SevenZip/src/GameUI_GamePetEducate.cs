/*
 * Drives the pet-training screen: it opens locked slots, lets the player pick a pet for a slot,
 * and starts, ends or instantly finishes training through GameEducate.Instance, then redraws
 * through GameUI_Ctrl_PetEducate.instance. Slot indices are zero-based on the UI side (clickIndex,
 * ctrls[index]) and most requests send clickIndex + 1. Server replies wired in InitCallBack stay
 * attached until UnitCallBack. One-shot handlers for confirm dialogs, the pet chooser and ending
 * training are added next to their request and remove themselves when they run. choosenCardId
 * carries the pet picked for the current slot and is empty when the slot has none.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameUI_GamePetEducate : GameUI
{
    /// <summary>
    /// Assigned in Awake to the screen that woke last.
    /// </summary>
    public static GameUI_GamePetEducate instance;

    public TweenScale self;

    /// <summary>
    /// Filled from the live slot, the pending temp slot or the pet chooser. It is set to
    /// string.Empty for an empty slot, which ClosePetChooseCallBack tests.
    /// </summary>
    public string choosenCardId;

    void Awake()
    {
        // Init runs before instance is assigned, so code reached from Init cannot yet use
        // GameUI_GamePetEducate.instance.
        Init();
        instance = this;
        PlayerUIAnimation();
    }

    void Start()
    {
        // Opening also runs the controller's Init, so GameUI_Ctrl_PetEducate.instance must exist
        // by the first Start.
        OpenUI(GameUIType.NONE);
    }

    void Update()
    {
    }


    #region OVERRIDE
    public override void Init()
    {
        base.Init();
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        // Child 0 holds the visible content; HideUI turns it off and AppearUI turns it back on
        // without rebuilding anything.
        gameObject.transform.GetChild(0).gameObject.SetActive(true);

        GameUI_Ctrl_PetEducate.instance.Init();
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        // Pending picks are cleared and the controller released before this object is destroyed.
        GameUI_Ctrl_PetEducate.instance.ClearTempCards();
        GameTools.ReleaseAtlas(this.gameObject);
        GameUI_Ctrl_PetEducate.instance.Release();
        Destroy(this.gameObject);
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
        // Each += here has a matching -= in UnitCallBack; without it the handlers would keep
        // running against a destroyed screen.
        GameEducate.Instance.gameCallEducateOKCallBack += CallTrainerOkCallBack;
        GameEducate.Instance.gameStartEducateOKCallBack += StartEducateOkCallBack;
        GameEducate.Instance.gameOpenEducateTrenchOkCallBack += Instance_gameOpenEducateTrenchOkCallBack;
    }
    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameEducate.Instance.gameCallEducateOKCallBack -= CallTrainerOkCallBack;
        GameEducate.Instance.gameStartEducateOKCallBack -= StartEducateOkCallBack;
        GameEducate.Instance.gameOpenEducateTrenchOkCallBack -= Instance_gameOpenEducateTrenchOkCallBack;
    }
    public override void AppearUI()
    {
        base.AppearUI();
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        GameUI_Ctrl_PetEducate.instance.SetTempPetInfo();
    }
    public override void HideUI()
    {
        base.HideUI();
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }
    #endregion

    #region PET_CONFIRM

    /// <summary>
    /// 打开选择宠物界面
    /// </summary>
    public void OpenPetChoose(GameObject obj)
    {
        // The slot is read from the fourth character of the clicked object's name, e.g. "Pet1"
        // gives 1. Only one digit is read. A shorter name throws ArgumentOutOfRangeException and a
        // non-digit throws FormatException.
        int index = int.Parse(obj.name.Substring(3, 1));
        GameUI_Ctrl_PetEducate.instance.clickIndex = index;

        // A training slot with a card wins, then a pending pick in tempEducateCtrls, and only then
        // the empty-slot path.
        if (GameEducate.Instance.ctrls[index] != null && GameEducate.Instance.ctrls[index].card != null)
        {
            choosenCardId = GameEducate.Instance.ctrls[index].card.id;
            GameUI_Ctrl_PetEducate.instance.SetPetInfo();
        }
        else if(GameUI_Ctrl_PetEducate.instance.tempEducateCtrls.Count > index && GameUI_Ctrl_PetEducate.instance.tempEducateCtrls[index] != null)
        {
            choosenCardId = GameUI_Ctrl_PetEducate.instance.tempEducateCtrls[index].card.id;
            GameUI_Ctrl_PetEducate.instance.SetTempPetInfo();
        }
        else
        {
            // An empty slot resets the pick. An openable and already opened slot goes straight to
            // the chooser. A locked one is offered for gems or refused by VIP level.
            choosenCardId = string.Empty;
            if (ClientBaseConfig.Instance.IfCanOpen(index))
            {
                if (ClientBaseConfig.Instance.IfHasOpen(index))
                {
                    HideUI();
                    // Tells the chooser which slot it is filling before ChangePet opens it.
                    GameUI_Con_PetEducate.Ins.chooseIndex = index;
                    ChangePet();
                }
                else
                {
                    int openVipLevel = ClientVipData.Instance.GetTrenchOpenVipLevel(index);
                    // For example, a required level of 3 with vipLevel 3 offers the gem unlock,
                    // priced at educate_open_gem[index]. With vipLevel 2, the message has "###"
                    // replaced by 3.
                    if (openVipLevel <= GamePlayer.Instance.data.vipLevel)
                    {
                        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_189) + 
                            ClientBaseConfig.Instance.data.educate_open_gem[index].ToString()+
                            ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_190));
                        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                        // Both buttons get a handler, and each handler removes both, so either
                        // click leaves no subscription behind.
                        GameUI_Confirm.Ins.clickConfirmCallBack += ConfirmCostGemToOpenTrenchCallBack;
                        GameUI_Confirm.Ins.clickCancelCallBack += CancelCostGemToOpenTrenchCallBack;
                    }
                    else
                    {
                        string content = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20045).Replace("###", openVipLevel.ToString());
                        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, content);
                        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                    }
                }
            }
            else
            {

            }
        }
    }

    public void ConfirmCostGemToOpenTrenchCallBack()
    {
        // Unsubscribes both dialog handlers first, then sends the open request for the current
        // slot.
        GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmCostGemToOpenTrenchCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= CancelCostGemToOpenTrenchCallBack;
        CostGemToOpenTrench();
    }

    public void CancelCostGemToOpenTrenchCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= ConfirmCostGemToOpenTrenchCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= CancelCostGemToOpenTrenchCallBack;
    }

    /// <summary>
    /// 选择宠物完毕
    /// </summary>
    public void ConfirmChoosePetCallBack(string petId)
    {
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= ConfirmChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ClosePetChooseCallBack;
        // The chosen pet becomes a pending pick in the temp list, not a training slot, until
        // StartEducate succeeds. AppearUI then redraws it through SetTempPetInfo.
        this.choosenCardId = petId;

        GameUI_Ctrl_PetEducate.instance.AddCardToTempLists(petId);

        AppearUI();
    }

    public void ClosePetChooseCallBack()
    {
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= ConfirmChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ClosePetChooseCallBack;
        // With no earlier pick, the placeholder pet object is removed. Otherwise the previously
        // shown pick stays.
        if (this.choosenCardId == null || this.choosenCardId.Equals(string.Empty))
        {
            GameUI_Ctrl_PetEducate.instance.DestroyPetObj();
        }

        AppearUI();

    }

    public void ChangePetMsg(GameObject obj)
    {
        GameEducateCtrl educateCtrl = GameEducate.Instance.ctrls[GameUI_Ctrl_PetEducate.instance.clickIndex];
        // A slot that still has time left is training, so changing its pet asks first, because
        // confirming ends that training.
        if(educateCtrl != null && educateCtrl.card != null && educateCtrl.leftTime >0)
        {
            string content = "Are you sure to stop the current pet’s training to change a new one for training?";//确定要终止当前宠物训练更替新的宠物训练，是否确定？
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, content);
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            GameUI_Confirm.Ins.clickConfirmCallBack += Ins_clickConfirmCallBack;
            GameUI_Confirm.Ins.clickCancelCallBack += Ins_clickCancelCallBack;
        }
        else
        {
            ChangePet();
        }
    }

    private void Ins_clickCancelCallBack()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= Ins_clickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= Ins_clickCancelCallBack;
    }

    private void Ins_clickConfirmCallBack()
    {
        // Ends training on the one-based slot. When the end is reported,
        // EndEducateAndOpenChooseOKCallBack clears the pet object and reopens the chooser.
        GameEducate.Instance.EndEducate(GameUI_Ctrl_PetEducate.instance.clickIndex+1);
        GameEducate.Instance.gameEndEducateOKCallBack += EndEducateAndOpenChooseOKCallBack;
        GameUI_Confirm.Ins.clickConfirmCallBack -= Ins_clickConfirmCallBack;
        GameUI_Confirm.Ins.clickCancelCallBack -= Ins_clickCancelCallBack;
    }

    public void EndEducate()
    {
        // Subscribes before sending, so the end reply refreshes the pet panel and then detaches
        // itself.
        GameEducate.Instance.gameEndEducateOKCallBack += EndEducateOKCallBack;
        GameEducate.Instance.EndEducate(GameUI_Ctrl_PetEducate.instance.clickIndex + 1);
    }

    private void EndEducateAndOpenChooseOKCallBack(int eduValue)
    {
        GameEducate.Instance.gameEndEducateOKCallBack -= EndEducateAndOpenChooseOKCallBack;
        // Removes the old pet's display before the chooser opens for its replacement.
        GameUI_Ctrl_PetEducate.instance.DestroyPetObj();
        ChangePet();
    }

    private void EndEducateOKCallBack(int eduValue)
    {
        GameEducate.Instance.gameEndEducateOKCallBack -= EndEducateOKCallBack;
        GameUI_Ctrl_PetEducate.instance.SetPetInfo();
    }

    /// <summary>
    /// 更换宠物
    /// </summary>
    public void ChangePet()
    {
        // These static settings are shared with the chooser. removeList is filled with every pet
        // already in a slot or pending, so it cannot be picked twice.
        GameUI_Con_Choose_Pet.bagType = PetBagType.Educate;
        GameUI_Con_Choose_Pet.removeList.Clear();
        GameUI_Con_Choose_Pet.removeList = GetRemovePet();
        GameUI_Con_Choose_Pet.Ins.InstanceUIObj();
        // Both handlers detach themselves in ConfirmChoosePetCallBack and ClosePetChooseCallBack.
        GameUI_GamePetChoose.instance.choosePetOverCallBack += ConfirmChoosePetCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack += ClosePetChooseCallBack;
        HideUI();
    }

    /// <summary>
    /// 获取要移除的宠物
    /// </summary>
    public Dictionary<string, string> GetRemovePet()
    {
        // Keys are card ids and values are null. The ContainsKey checks stop Add from throwing on
        // duplicates, e.g. slot card "a" plus pending "a" and "b" gives {a, b}.
        Dictionary<string, string> dic = new Dictionary<string, string>();
        foreach (GameEducateCtrl c in GameEducate.Instance.ctrls)
        {
            if (c != null && c.card != null && !dic.ContainsKey(c.card.id))
            {
                dic.Add(c.card.id, null);
            }
        }

        foreach (GameEducateCtrl c in GameUI_Ctrl_PetEducate.instance.tempEducateCtrls)
        {
            if (c != null && c.card != null && !dic.ContainsKey(c.card.id))
            {
                dic.Add(c.card.id, null);
            }
        }
        return dic;
    }

    public void StartEducate()
    {
        // The open check is skipped when clickIndex is -1; otherwise a slot that cannot open shows
        // LANG_192 and sends nothing.
        if (GameUI_Ctrl_PetEducate.instance.clickIndex != -1 && !ClientBaseConfig.Instance.IfCanOpen(GameUI_Ctrl_PetEducate.instance.clickIndex))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_192));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }

        GameEducate.Instance.StartEducate(GameUI_Ctrl_PetEducate.instance.clickIndex + 1, choosenCardId, 8);
    }

    public void StartEducateOkCallBack(int index)
    {
        // index arrives one-based, e.g. 3 clears tempEducateCtrls[2], draws ctrls[2] into that
        // slot and selects clickIndex 2.
        GameUI_Ctrl_PetEducate.instance.tempEducateCtrls[index-1] = null;
        GameUI_Ctrl_PetEducate.instance.SetTrench(index - 1, GameEducate.Instance.ctrls[index - 1]);
        GameUI_Ctrl_PetEducate.instance.clickIndex = index - 1;
        GameUI_Ctrl_PetEducate.instance.SetTrainerInfo();
        GameUI_Ctrl_PetEducate.instance.OpenCor();
    }

    public void FinishEducateAtOnce()
    {
        if (GameUI_Ctrl_PetEducate.instance.clickIndex != -1)
        {
            GameEducateCtrl educateCtrl = GameEducate.Instance.ctrls[GameUI_Ctrl_PetEducate.instance.clickIndex];
            // Instant finish is requested only for a slot in the INEDUCATE state; other states do
            // nothing.
            if (educateCtrl != null && educateCtrl.state == EducateQueueState.INEDUCATE)
            {
                // Subscribes before FinishTrain, so the reply refreshes pet info through
                // EndEducateOKCallBack, which then detaches.
                GameEducate.Instance.gameEndEducateOKCallBack += EndEducateOKCallBack;
                GameEducate.Instance.FinishTrain(GameUI_Ctrl_PetEducate.instance.clickIndex + 1);
            }
        }
    }
    /// <summary>
    /// 刷新教练
    /// </summary>
    public void RefreshTrainer()
    {
        // Calls for a trainer only when slot 0 can be opened; otherwise nothing happens.
        if (ClientBaseConfig.Instance.IfCanOpen(0))
        {
            GameEducate.Instance.CallEdt();
        }
        else
        {

        }
    }

    public void CallTrainerOkCallBack(int edu)
    {
        // Redraws both trainer and pet panels after a trainer call succeeds.
        GameUI_Ctrl_PetEducate.instance.SetTrainerInfo();
        GameUI_Ctrl_PetEducate.instance.SetPetInfo();

    }

    public void CostGemToOpenTrench()
    {
        // Converts the zero-based selection to the slot number the request takes, e.g. clickIndex
        // 0 sends 1.
        int index = GameUI_Ctrl_PetEducate.instance.clickIndex + 1;
        GameEducate.Instance.CostGemToOpenTrench(index);
    }

    private void Instance_gameOpenEducateTrenchOkCallBack(int index)
    {
        // Uses index exactly as received. It resets that slot and its pet info to empty and
        // removes the shown pet object.
        GameUI_Ctrl_PetEducate.instance.SetTrench(index, null);
        GameUI_Ctrl_PetEducate.instance.SetPetInfo(index, null);
        GameUI_Ctrl_PetEducate.instance.DestroyPetObj();
    }
    #endregion
}
