/*
 * Fills an equipment detail window from ClientEquipment data with the name, the base value, the
 * description, the icon and a star bar sized by quality. The attribute label's text is chosen by
 * the equipment's position. AppearUI and HideUI also toggle Root.
 */
using UnityEngine;

public class GameUI_HandbookEqDetail : GameUI
{
	public static GameUI_HandbookEqDetail Ins;

	public UILabel label_EqName;

	public UILabel label_EqAttributeName;

	public UILabel label_EqAttributeValue;

	public UILabel label_EqDesc;

	public UITexture EqIcon;

	public UISprite sprite_Star;

	public GameObject Root;

	private void OnDestroy()
	{
		Ins = null;
		EqIcon = null;
		sprite_Star = null;
	}

	private void Awake()
	{
		Ins = this;
	}

	private void Close()
	{
		Object.Destroy(base.gameObject);
	}

	public override void AppearUI()
	{
		base.AppearUI();
		Root.SetActive(true);
	}

	public override void HideUI()
	{
		base.HideUI();
		Root.SetActive(false);
	}

	public void InitData(string eqId)
	{
		ClientEquipmentCtrl equipCtrl = ClientEquipment.Instance.GetEquipCtrl(eqId);
		label_EqName.text = equipCtrl.name;
		// The value gets a leading plus, e.g. baseValue 30 reads "+30".
		label_EqAttributeValue.text = "+" + equipCtrl.baseValue;
		label_EqDesc.text = equipCtrl.desc;
		EqIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl.icon);
		int starCount = equipCtrl.quality;
		// Quality is capped at 6, so the bar is at most 300 wide; quality 4 gives 200 by 49.
		if (starCount >= 6)
		{
			starCount = 6;
		}
		sprite_Star.transform.localScale = new Vector3(50 * starCount, 49f, 0f);
		// A position without a case leaves the attribute label's previous text.
		switch ((EquipmentPositionType)equipCtrl.position)
		{
		case EquipmentPositionType.ATTACK:
			label_EqAttributeName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_4);
			break;
		case EquipmentPositionType.HP:
			label_EqAttributeName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_14);
			break;
		case EquipmentPositionType.MD:
			label_EqAttributeName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_13);
			break;
		case EquipmentPositionType.PD:
			label_EqAttributeName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_5);
			break;
		case EquipmentPositionType.PENETRATE:
			label_EqAttributeName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_12);
			break;
		}
	}
}
