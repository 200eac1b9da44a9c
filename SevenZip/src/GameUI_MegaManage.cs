/*
 * Runs the mega evolution screen. The player picks a pet through the shared chooser, sets a silver
 * guarantee and sends the request through GameCards.CardMega; the answer arrives on
 * cardMegaCallBack at EvoluteCallback. The select, evolve, rules and result panels are swapped in
 * place. mPetID holds the chosen pet, so InitEvoPetData, Evolute and GoEvolute need a pick first.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_MegaManage : GameUI
{

    public static GameUI_MegaManage Ins;



    public GameObject mEvolution;
    public GameObject mMap;

    public GameObject mEvol_evo;
    public GameObject mEvol_Callback;
    public GameObject mEvol_rul;
    public GameObject mEvol_select;


    /// <summary>
    /// True once a pet is picked. ShowRules and BackFromRules read it to choose between the select
    /// and evolve panels, and it becomes false again after a failed evolution or EvoluteBack.
    /// </summary>
    bool mIsSelectedpet = false;

    string mPetID = string.Empty;

    public UILabel mPetName;
    public UITexture mPetIcon;



    public UIInput mGuaranteeGold;
    public UILabel mMaxGold;
    public UILabel mCompensationGold;



    public UITexture mPetLittel;
    public UILabel mCallbackPetName;
    public GameObject mCallbackPet;

    public UILabel mMegaRule;


    void Awake()
    {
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
        GameCards.Instance.cardMegaCallBack += EvoluteCallback;
    }

    /// <summary>
    /// Must mirror InitCallBack, or the GameCards event keeps calling into a destroyed screen.
    /// </summary>
    public override void UnitCallBack()
    {
        GameCards.Instance.cardMegaCallBack -= EvoluteCallback;
    }


    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();
    }


    void Close()
    {
        Destroy(gameObject);
    }
    private void InitGameData()
    {
        mMegaRule.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10177);
    }
    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }
    public void SelectPet()
    {
        // The evolution panel stays hidden while the chooser is open, and either handler below
        // shows it again.
        mEvolution.SetActive(false);
        GameUI_Con_Choose_Pet.bagType = PetBagType.MEGA;
        GameUI_Con_Choose_Pet.Ins.InstanceUIObj();
        // These handlers are removed on a completed pick or on cancel.
        GameUI_GamePetChoose.instance.choosePetOverCallBack += this.SelectePetCallback;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack += this.SelectePetCancelCallBack;
    }
    public void SelectePetCallback(string petId)
    {
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= this.SelectePetCallback;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= this.SelectePetCancelCallBack;
        mIsSelectedpet = true;
        mPetID = petId;
        this.InitEvoPetData();
        mEvolution.SetActive(true);
        mEvol_select.SetActive(false);
        mEvol_evo.SetActive(true);
    }
    public void SelectePetCancelCallBack()
    {
        mEvolution.SetActive(true);
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= this.SelectePetCallback;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= this.SelectePetCancelCallBack;
    }
    private void InitEvoPetData()
    {
        GameCardCtrl petCtrl = GameCards.Instance.dic[mPetID];
        mPetName.text = petCtrl.data.name;

        // The large icon is the blackCardId from the pet's ClientMegaData entry, and mPetLittel
        // shows the pet's own icon. The pet's cardId must be a key of ClientMegaData.
        string blackCardId = ClientMegaData.Instance.dic[petCtrl.cardId].blackCardId;

        mPetIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(blackCardId);
        mPetLittel.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(petCtrl.data.icon);

        mGuaranteeGold.label.text = "0";
        mMaxGold.text = ClientMegaData.Instance.dic[petCtrl.cardId].maxGold.ToString();
        mCompensationGold.text = "0";
    }


    public void ShowRules()
    {
        if (mIsSelectedpet)
        {
            mEvol_evo.SetActive(false);
            mEvol_rul.SetActive(true);
        }
        else
        {
            mEvol_select.SetActive(false);
            mEvol_rul.SetActive(true);
        }
    }
    public void BackFromRules()
    {
        if (mIsSelectedpet)
        {
            mEvol_evo.SetActive(true);
            mEvol_rul.SetActive(false);
        }
        else
        {
            mEvol_select.SetActive(true);
            mEvol_rul.SetActive(false);
        }

    }
    public void ShowMap()
    {
        mEvolution.SetActive(false);
        mMap.SetActive(true);
    }
    public void CloseMap()
    {
        mMap.SetActive(false);
        mEvolution.SetActive(true);
    }


    public void OnSubmit()
    {
        // Compensation is the guarantee times 1.5, and Convert.ToInt32 rounds ties to even: 100
        // gives 150, and 3 gives 4.5, which becomes 4. int.Parse throws on empty or non-numeric
        // text.
        mCompensationGold.text = System.Convert.ToInt32(int.Parse(mGuaranteeGold.text) * 1.5).ToString();
    }

    public void Evolute()
    {
        GameCardCtrl card = GameCards.Instance.dic[mPetID];
        // A pet with stage above 0 first gets a confirm dialog. Its cancel button still goes on to
        // GoEvolute, while its confirm button leaves for the pet melt screen. A stage 0 pet
        // evolves at once.
        if (card.stage > 0)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_128));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            GameUI_Confirm.Ins.clickCancelCallBack += this.ClickCancel;
            GameUI_Confirm.Ins.clickConfirmCallBack += this.ClickConfirm;
        }
        else
        {
            GoEvolute();
        }
    }

    void ClickCancel()
    {
        GoEvolute();
        GameUI_Confirm.Ins.clickCancelCallBack -= this.ClickCancel;
        GameUI_Confirm.Ins.clickConfirmCallBack -= this.ClickConfirm;
    }

    void ClickConfirm()
    {
        GameUI_Confirm.Ins.clickCancelCallBack -= this.ClickCancel;
        GameUI_Confirm.Ins.clickConfirmCallBack -= this.ClickConfirm;
        GameUI_MainManager.CloseAllUI();
        GameUI_Con_Pet_Melt.Ins.InstanceUIObj();
    }

    public void GoEvolute()
    {
        int goldGuara;
        // An empty guarantee field counts as 0; any other text goes through int.Parse, which
        // throws if it is not a number.
        if (mGuaranteeGold.label.text == string.Empty)
        {
            goldGuara = 0;
        }
        else
        {
            goldGuara = int.Parse(mGuaranteeGold.label.text);
        }

        int goldMax = int.Parse(mMaxGold.text);
        // Checks run in this order: more than the player's gold, above the maximum, then below
        // zero. The first that fails shows its message and stops. With 500 gold and a maximum of
        // 300, a guarantee of 400 fails the second check.
        if (goldGuara > ServerPlayer.Instance.data.gold)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Lack silver coins");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        if (goldGuara > goldMax)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "silver coins guaranteed can't exceed the maximum");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        if (goldGuara < 0)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "silver coins guaranteed can't less than 0");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        GameCards.Instance.CardMega(mPetID, goldGuara);
    }
    public void EvoluteCallback(bool success, string petId, List<GetItemCtrl> list)
    {
        if (success)
        {
            string cardId = GameCards.Instance.dic[petId].cardId;

            string assetName = ClientCardData.Instance.GetClientCardCtrl(cardId).model;
            // Models from earlier evolutions are destroyed first, so mCallbackPet ends up holding
            // one model.
            foreach (Transform child in mCallbackPet.transform)
            {
                Destroy(child.gameObject);
            }
            GameObject petObj = HxSingleton<HxIO>.Ins.LoadPet(assetName);
            petObj.transform.parent = mCallbackPet.transform;
            // The model is reset to unit scale, the parent's origin and no rotation, so it sits
            // centred in mCallbackPet.
            Vector3 scale = petObj.transform.localScale;
            scale.x = 1f;
            scale.y = 1f;
            scale.z = 1f;
            petObj.transform.localScale = scale;
            petObj.transform.localPosition = new Vector3(0f, 0f, 0f);
            petObj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            // Only the model's direct children take this screen's layer; the root and any deeper
            // children keep their own.
            foreach (Transform childPet in petObj.transform)
            {
                childPet.gameObject.layer = gameObject.layer;
            }

            mCallbackPetName.text = GameCards.Instance.dic[petId].data.name;

            mEvol_evo.SetActive(false);
            mEvol_Callback.SetActive(true);

        }
        else
        {
            // On failure the screen returns to the pick panel, shows the failure message and the
            // items in list, and clears the pick.
            mEvol_evo.SetActive(false);
            mEvol_select.SetActive(true);

            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Evolution failed.");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

            GameUI_MainManager.uiManager.OpenGetItem(list, this.gameObject.transform);


            mIsSelectedpet = false;

        }
    }

    public void EvoluteBack()
    {
        mEvol_Callback.SetActive(false);
        mEvol_select.SetActive(true);
        mIsSelectedpet = false;
    }
}
