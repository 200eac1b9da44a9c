/*
 * Fills one shared popup with the name, icon, quality frame and detail lines of a single dropped
 * reward, then places it and shows it. InitItem is the entry point. Reset picks a default depth by
 * layer, Init looks up the drop's id in the table for its type and fills the widgets, and then the
 * popup's position and layer, and the layer of its direct children, are set before the first child
 * is switched on. CloseItem hides that same first child, so the popup object stays alive and the
 * static Ins keeps pointing at it.
 */
using UnityEngine;

public class DropItemDetailManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the instance that awoke most recently, so if several instances exist the
    /// last one wins.
    /// </summary>
    public static DropItemDetailManager Ins;
    public UILabel nameLabel;
    public UILabel detailLabel0;
    public UILabel detailLabel1;
    public UILabel detailLabel2;
    public UISprite qualitySprite;
    public UITexture iconTex;

    void Awake()
    {
        Ins = this;      
    }	
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// pos supplies only x and y. The z written here is the local z that Reset has just set (-500
    /// for the UI layer, -1200 otherwise), so the depth chosen by layer survives the move.
    /// </summary>
    public void InitItem(DropCtrl drop, Vector3 pos, LayerType layerType)
    {
        Reset(layerType);
        Init(drop);
        this.transform.position = new Vector3(pos.x, pos.y, transform.localPosition.z);

        this.gameObject.layer = (int)layerType;
        // Enumerating a Transform visits only its direct children, so deeper descendants keep
        // their current layer.
        foreach (Transform child in this.transform)
        {
            child.gameObject.layer = (int)layerType;
        }
        // Child 0 is the visible body of the popup, and CloseItem switches off this same child.
        this.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void CloseItem()
    {
        this.transform.GetChild(0).gameObject.SetActive(false);
    }


    /// <summary>
    /// drop.type is compared against DropType values cast to int. A type that matches no case
    /// leaves every widget as the previous drop left it. Each case sets which of the three detail
    /// labels are active, because one popup is reused for every type.
    /// </summary>
    void Init(DropCtrl drop)
    {
        Transform qualityTrans = qualitySprite.transform;
        switch (drop.type)
        {
            case (int)DropType.EQUIP:
            case (int)DropType.EquipmentChip:
                ClientEquipmentCtrl equip = ClientEquipment.Instance.dic[drop.id];
                nameLabel.text = equip.name;
                // Equipment and equipment chips show no quality frame and use only the first
                // detail label.
                qualitySprite.gameObject.SetActive(false);
                iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equip.icon);
                iconTex.transform.localScale = new Vector3(90f, 90f, 1f);
                detailLabel1.gameObject.SetActive(false);
                detailLabel2.gameObject.SetActive(false);
                detailLabel0.gameObject.SetActive(true);
                detailLabel0.text = equip.desc.ToString();
                break;
            case (int)DropType.SKILL:
            case (int)DropType.SkillChip:
                ClientSkillCtrl skill = ClientSkillData.Instance.GetClientSkillCtrl(drop.id);
                nameLabel.text = skill.name;
                // Skill frames use the Q_ sprite prefix and card frames use Quality_, so a skill
                // of quality 3 shows sprite Q_3.
                qualitySprite.spriteName = "Q_" + skill.quality;
                iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(skill.icon);
                detailLabel0.text = GameSkill.Instance.GetSkillDesc(skill.desc);
                qualitySprite.gameObject.SetActive(true);
                // The skill frame sits at z -20 at scale 100 around a 90-scaled icon, while the
                // card case uses z -4 and 95 by 94 around an 80-scaled icon. Each case therefore
                // sets these values itself and does not rely on the previous drop.
                qualityTrans.localPosition = new Vector3(qualityTrans.localPosition.x, qualityTrans.localPosition.y, -20f);
                qualityTrans.localScale = new Vector3(100f, 100f, 1f);
                iconTex.transform.localScale = new Vector3(90f, 90f, 1f);
                detailLabel0.gameObject.SetActive(true);
                detailLabel1.gameObject.SetActive(false);
                detailLabel2.gameObject.SetActive(false);
                break;
            case (int)DropType.CARD:
            case (int)DropType.CardChip:
                ClientCardCtrl card = ClientCardData.Instance.dic[drop.id];
                nameLabel.text = card.name;
                qualitySprite.spriteName = "Quality_" + card.quality;
                // Each card line is a localized caption followed by the raw stat value, one stat
                // per label, which is why all three labels are switched on.
                detailLabel0.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_1) + card.strength;
                detailLabel1.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_2) + card.intelligence;
                detailLabel2.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_3) + card.artifice;
                qualitySprite.gameObject.SetActive(true);
                qualityTrans.localPosition = new Vector3(qualityTrans.localPosition.x, qualityTrans.localPosition.y, -4f);
                qualityTrans.localScale = new Vector3(95f, 94f, 1f);
                iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card.icon);
                iconTex.transform.localScale = new Vector3(80f, 80f, 1f);
                detailLabel0.gameObject.SetActive(true);
                detailLabel1.gameObject.SetActive(true);
                detailLabel2.gameObject.SetActive(true);
                break;
            case (int)DropType.MEDLCHIP:
                qualitySprite.gameObject.SetActive(false);
                // A medal chip's name is the medal's name plus a localized suffix. The medal
                // record is fetched again further down for the description.
                nameLabel.text = ClientMedalData.Instance.GetMedalCtrl(drop.id).name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310);
                iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadMedal(ClientMedalData.Instance.GetMedalChipIcon(drop.id), false);
                iconTex.transform.localScale = new Vector3(90f, 90f, 1f);
                detailLabel0.gameObject.SetActive(false);
                detailLabel2.gameObject.SetActive(false);
                detailLabel1.gameObject.SetActive(true);
                detailLabel1.text = ClientMedalData.Instance.GetMedalCtrl(drop.id).desc;
                break;
            case (int)DropType.ITEM:
                qualitySprite.gameObject.SetActive(false);
                ClientItemCtrl item = ClientItemData.Instance.datas[drop.id];
                nameLabel.text = item.name;
                iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(item.icon);
                iconTex.transform.localScale = new Vector3(90f, 90f, 1f);
                detailLabel0.gameObject.SetActive(false);
                detailLabel2.gameObject.SetActive(false);
                detailLabel1.gameObject.SetActive(true);
                detailLabel1.text = item.desc;
                break;
            case (int)DropType.STONE:
                qualitySprite.gameObject.SetActive(false);
                // Name, icon and description all come from the first stone record for the id,
                // which is fetched separately for each.
                nameLabel.text = ClientStoneData.Instance.GetFirstStoneData(drop.id).name;
                iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(ClientStoneData.Instance.GetFirstStoneData(drop.id).icon);
                iconTex.transform.localScale = new Vector3(90f, 90f, 1f);
                detailLabel0.gameObject.SetActive(false);
                detailLabel2.gameObject.SetActive(false);
                detailLabel1.gameObject.SetActive(true);
                detailLabel1.text = ClientStoneData.Instance.GetFirstStoneData(drop.id).desc;
                break;
        }
    }

    /// <summary>
    /// 重置位置
    /// </summary>
    public void Reset(LayerType layerType)
    {
        // Popups on the UI layer sit at local z -500 and all other layers at -1200. The x and y
        // set here are replaced by InitItem right after.
        if (layerType == LayerType.UI)
        {
            this.transform.localPosition = new Vector3(0f, 0f, -500f);
        }
        else
        {
            this.transform.localPosition = new Vector3(0, 0, -1200f);
        }
    }
}
