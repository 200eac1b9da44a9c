/*
 * Runs the screen that raises a pet's skill section (baseStar) by one step. It opens with
 * placeholder text and hides itself while the pet chooser is open. When a pet is picked, it loads
 * the pet model and fills in current and next-step stats plus material counts. RefreshUI stores
 * the card id, material item and mission id in fields that RiseSection and ShowDetail read later.
 * The rise callback redraws from the updated card.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_SkillDuan : GameUI {
    public static GameUI_SkillDuan Ins;

    /// <summary>
    /// Index 0 is the placeholder icon. The rest are indexed by nature - 1, so nature 1 maps to
    /// index 0 and nature 7 to the last entry; any other nature throws.
    /// </summary>
    private string[] materialNames = new string[] { "SkillDuanMat0",
        "icit_sd_haichao", "icit_sd_xianhua", "icit_sd_youxian", "icit_sd_xingyun", "icit_sd_qingjing", "icit_sd_bowen" };
    
    public GameUI_Ctrl_SkillDuanDetail duanDetailManager;

    public UILabel petNameLabel;
    public UILabel skillDuanValLabel;
    public UILabel preAttackValLabel;
    public UILabel afterAttackValLabel;
    public UILabel preHpValLabel;
    public UILabel afterHpValLabel;
    public UILabel preDefValLabel;
    public UILabel afterDefValLabel;
    public UILabel materialComCountLabel;
    public UILabel materialEscpCountLabel;
    public UILabel priceLabel;
    public UILabel materialNameLabel;
    public UISprite starSprite;
    public UISprite materialSprite;
    public UISprite natureSprite;

    public BoxCollider riseSectionCollider;

    public Transform tr;

    public GameObject changePetBtObj;
    public GameObject addPetBtObj;

    private string missionId;
    private string materialName;
    private string materialSpriteName;
    private string materialItemId;
    private string cardId;

    public GameObject petObj;

    void Awake()
    {
        Ins = this;
    }

	void Start () {
        OpenUI(GameUIType.NONE);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        Reset();
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Clear();
        Destroy(gameObject);
    }

    public override void HideUI()
    {
        base.HideUI();
        gameObject.SetActive(false);
    }

    public override void AppearUI()
    {
        base.AppearUI();
        gameObject.SetActive(true);
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
        GameCards.Instance.gameSkillRiseCallBack += HandlegameSkillRiseCallBack;
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameCards.Instance.gameSkillRiseCallBack -= HandlegameSkillRiseCallBack;
    }

    public void Reset()
    {
        // Disabling riseSectionCollider keeps RiseSection from being clicked before a pet is
        // chosen and cardId is set.
        petNameLabel.text = preHpValLabel.text = preAttackValLabel.text = skillDuanValLabel.text = preDefValLabel.text = "????";
        afterHpValLabel.text = afterDefValLabel.text = afterAttackValLabel.text = "???[ff0000] (+???)[-]";
        materialComCountLabel.text = materialEscpCountLabel.text = "[00ff00]???[-]/???";
        materialSprite.spriteName = materialNames[0];
        natureSprite.gameObject.SetActive(false);
        starSprite.gameObject.SetActive(false);
        changePetBtObj.SetActive(false);
        addPetBtObj.SetActive(true);
        priceLabel.text = "???";
        materialNameLabel.text = "???";
        duanDetailManager.ClickClose();
        riseSectionCollider.enabled = false;
    }

    public void Init(GameCardCtrl card)
    {
		// Replaces any earlier model with the card's pet, parented under tr at its origin, unit
		// scale, turned 180 degrees about Y. Only direct children move to layer 25, because
		// iterating a Transform yields its immediate children. The star sprite is 60 wide per
		// tinySpot, so 3 gives 180 by 60.
		if (petObj != null)
		{
			Destroy(petObj);
		}
		petObj = HxSingleton<HxIO>.Ins.LoadPet(card.data.model);
		petObj.SetActive(true);
        petObj.transform.parent = tr;
        petObj.transform.localScale = Vector3.one;
        petObj.transform.localPosition = Vector3.zero;
        petObj.transform.eulerAngles = new Vector3(0, 180, 0);
        foreach (Transform child in petObj.transform)
        {
            child.gameObject.layer = 25;
        }

        starSprite.transform.localScale = new Vector3(60 * card.data.tinySpot, 60, 0);
        RefreshUI(card);
    }

    private void RefreshUI(GameCardCtrl card)
    {
        addPetBtObj.SetActive(false);
        changePetBtObj.SetActive(true);
        petNameLabel.text = card.data.name;
        int star = card.baseStar;
        skillDuanValLabel.text = star.ToString();
        natureSprite.gameObject.SetActive(true);
        natureSprite.spriteName = card.data.nature.ToString();
        // Both lookups throw if the key is missing: sections are keyed by the current baseStar,
        // materials by nature. Counts read owned/needed; for example, 3 owned of 5 shows
        // '[00ff00]3[-]/5'.
        SkillSectionCtrl ctrl = ClientSkillSectionData.Ins.allSkillSectionsDic[star.ToString()];
        SkillMaterialCtrl mcss = ClientSkillSectionData.Ins.allMaterialDic[card.data.nature.ToString()];
        materialComCountLabel.text = "[00ff00]" + GameItemData.Instance.GetItemCount("it_shengduandan") + "[-]/" + ctrl.mainCount;
        materialEscpCountLabel.text = "[00ff00]" + GameItemData.Instance.GetItemCount(mcss.itemId) + "[-]/" + ctrl.natureCount;
        materialNameLabel.text = ClientItemData.Instance.GetClientItemCtrl(mcss.itemId.Trim()).name;
        priceLabel.text = ctrl.gold.ToString();
        // A clone with baseStar + 1 supplies next-step attack and defence, and the gain shown is
        // the difference. For example, 1000 now and 1150 after gives '1000[ff0000]( +150)[-]'. The
        // HP gain comes from GetRiseSectionAddHpVal instead.
        GameCardCtrl afterCard = (GameCardCtrl)card.Clone();
        afterCard.baseStar++;
        afterCard.InitFightDataNew();
        preAttackValLabel.text = card.CardAllFightPoint.ToString();
        preHpValLabel.text = card.CardHPVal.ToString();
        preDefValLabel.text = card.CardDefVal.ToString();
        afterAttackValLabel.text = card.CardAllFightPoint + "[ff0000]( +" + (afterCard.CardAllFightPoint - card.CardAllFightPoint) + ")[-]";
        afterDefValLabel.text = card.CardDefVal + "[ff0000]( +" + (afterCard.CardDefVal - card.CardDefVal) + ")[-]";
        int addHp = card.GetRiseSectionAddHpVal(card.baseStar, afterCard.baseStar);
        afterHpValLabel.text = card.CardHPVal + "[ff0000]( +" + addHp + ")[-]";
        materialSprite.spriteName = materialNames[card.data.nature - 1];
        // ShowDetail and RiseSection read these fields later; the collider is enabled only once
        // they are set.
        missionId = mcss.field;
        materialName = ClientItemData.Instance.GetClientItemCtrl(mcss.itemId).name;
        materialSpriteName = materialNames[card.data.nature - 1];
        materialItemId = mcss.itemId;
        cardId = card.id;
        riseSectionCollider.enabled = true;
    }

    public void ClickChoosePet()
    {

        // Resets the chooser's shared static state and opens it in ADV bag mode. This screen stays
        // hidden until one of the two callbacks shows it again.
        GameUI_Con_Choose_Pet.removeList.Clear();
        GameUI_Con_Choose_Pet.bagType = PetBagType.ADV;
        GameUI_Con_Choose_Pet.haveChooseDic = new Dictionary<string, string>();
        GameUI_Con_Choose_Pet.Ins.InstanceUIObj();
        GameUI_GamePetChoose.instance.choosePetOverCallBack += ChooseCardOverCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack += ChooseCardCancelCallBack;
        HideUI();
    }

    public void ChooseCardOverCallBack(string id)
    {
        // A card whose baseStar equals the number of section entries is at the top step. LANG_369
        // is shown and the screen keeps its earlier pet.
        AppearUI();
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= ChooseCardOverCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChooseCardCancelCallBack;
        GameCardCtrl card = GameCards.Instance.dic[id];
        card.InitFightData();
        if (card.baseStar == ClientSkillSectionData.Ins.allSkillSectionsDic.Count)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_369));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }

        Init(card);
    }

    public void ChooseCardCancelCallBack()
    {
        AppearUI();
        GameUI_GamePetChoose.instance.choosePetOverCallBack -= ChooseCardOverCallBack;
        GameUI_GamePetChoose.instance.choosePetCancelCallBack -= ChooseCardCancelCallBack;
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }

    public void ShowDetail(GameObject obj)
    {
        int index = int.Parse(obj.name);
        // The clicked object's name is the detail index. Index 1 is ignored until a pet has been
        // chosen and missionId set.
        if (index == 1 && missionId == null) return;
        duanDetailManager.Init(index, missionId, materialName, materialSpriteName);
    }

    public void RiseSection()
    {
        // Rechecks the top-step limit on the live card, which may have risen since RefreshUI ran.
        GameCardCtrl card = GameCards.Instance.dic[cardId];
        card.InitFightData();
        if (card.baseStar == ClientSkillSectionData.Ins.allSkillSectionsDic.Count)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_369));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        GameCards.Instance.SkillRiseSegment(cardId, materialItemId);
    }

    private void HandlegameSkillRiseCallBack(string id)
    {
        // Redraws from the updated card, so the next step's costs and stats follow on from the new
        // baseStar.
        GameCardCtrl card = GameCards.Instance.dic[id];
        card.InitFightData();
        RefreshUI(card);
    }

    private void Clear()
    {
        if (petObj != null)
        {
            Destroy(petObj);
            starSprite = null;
            materialSprite = null;
            natureSprite = null;
        }
    }
}
