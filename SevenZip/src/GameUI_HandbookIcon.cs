/*
 * Draws one handbook icon: a picture, an optional quality frame behind it and a name label, with
 * taps handled by the GameUI_Ctrl_Icon on the same object. One InitDate overload shows a card,
 * equipment or skill entry by id. The other shows a reward, either a drop or an attribute bonus.
 * Both overloads finish by tinting the icon white when obtainable or gained and grey when not.
 */
using UnityEngine;

public class GameUI_HandbookIcon : MonoBehaviour
{
	public GameObject Root;

	public UITexture Icon;

	public UITexture icon_Bg;

	public UILabel label_Name;

	private void OnDestroy()
	{
		Icon = null;
		icon_Bg = null;
	}

	public void InitDate(GameAlmanaArgCtrl ctrl, AlmanacType type)
	{
		Icon.gameObject.SetActive(true);
		// The frame scale is reset here because the skill case enlarges it to 110 and the same
		// icon can be reused for another type.
		icon_Bg.transform.localScale = new Vector3(90f, 90f, 1f);
		switch (type)
		{
		case AlmanacType.CARD:
		{
			ClientCardCtrl clientCardCtrl = ClientCardData.Instance.GetClientCardCtrl(ctrl.id);
			Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(clientCardCtrl.icon);
			icon_Bg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + clientCardCtrl.quality);
			icon_Bg.transform.localPosition = new Vector3(0f, 0f, -4f);
			icon_Bg.gameObject.SetActive(true);
			label_Name.text = clientCardCtrl.name;
			base.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(ctrl.id, DropType.CARD);
			break;
		}
		case AlmanacType.EQUIPMENT:
		{
			ClientEquipmentCtrl equipCtrl = ClientEquipment.Instance.GetEquipCtrl(ctrl.id);
			Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl.icon);
			// Equipment has no quality frame, and a hidden frame is also skipped by SetCanGot and
			// SetCanNotGot.
			icon_Bg.gameObject.SetActive(false);
			label_Name.text = equipCtrl.name;
			base.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(ctrl.id, DropType.EQUIP);
			break;
		}
		case AlmanacType.SKILL:
		{
			ClientSkillCtrl clientSkillCtrl = ClientSkillData.Instance.GetClientSkillCtrl(ctrl.id);
			Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(clientSkillCtrl.icon);
			icon_Bg.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill("Q_" + clientSkillCtrl.quality);
			icon_Bg.transform.localPosition = new Vector3(0f, 0f, -6f);
			icon_Bg.transform.localScale = new Vector3(110f, 110f, 1f);
			icon_Bg.gameObject.SetActive(true);
			label_Name.text = clientSkillCtrl.name;
			base.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(ctrl.id, DropType.SKILL);
			break;
		}
		}
		DisplayIcon();
		if (ctrl.isGain)
		{
			SetCanGot();
		}
		else
		{
			SetCanNotGot();
		}
	}

	public void InitDate(GameAlmanacCtrl ctrl, bool isDisplay)
	{
		InfecDropCtrl dropInfo = ctrl.dropInfo;
		// A null dropInfo means an attribute reward. Its icon comes from attributeType, the frame
		// is hidden and the tap collider is closed.
		if (dropInfo == null)
		{
			label_Name.text = ctrl.dropAttContent;
			Icon.gameObject.SetActive(true);
			Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadAttributeIcon(ctrl.attributeType);
			Icon.MakePixelPerfect();
			icon_Bg.gameObject.SetActive(false);
			base.gameObject.GetComponent<GameUI_Ctrl_Icon>().CloseCollider();
		}
		else
		{
			Icon.gameObject.SetActive(true);
			Icon.mainTexture = dropInfo.icon;
			Icon.MakePixelPerfect();
			Icon.transform.localScale = new Vector3(80f, 80f, 1f);
			// The label is the drop name, then "X", then the count, so a count of 5 ends in "X5".
			label_Name.text = dropInfo.name + "X" + dropInfo.count;
			if (dropInfo.qualityIcon == null)
			{
				icon_Bg.gameObject.SetActive(false);
			}
			else
			{
				icon_Bg.gameObject.SetActive(true);
				// The card-style frame scale and position are set first, and skill drops then
				// override them with the larger frame placed further back.
				icon_Bg.transform.localScale = new Vector3(90f, 90f, 1f);
				icon_Bg.mainTexture = dropInfo.qualityIcon;
				icon_Bg.transform.localPosition = new Vector3(0f, 0f, -4f);
				if (dropInfo.type == DropType.SKILL)
				{
					icon_Bg.transform.localPosition = new Vector3(0f, 0f, -6f);
					icon_Bg.transform.localScale = new Vector3(110f, 110f, 1f);
				}
			}
			switch (dropInfo.type)
			{
			case DropType.SKILL:
				// The tap handler gets the first entry in ClientDropData's list for this dropId,
				// not dropInfo itself.
				base.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(ClientDropData.Instance.dic[ctrl.dropId][0].id, DropType.SKILL);
				break;
			case DropType.CARD:
				base.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(ClientDropData.Instance.dic[ctrl.dropId][0].id, DropType.CARD);
				break;
			case DropType.EQUIP:
				base.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(ClientDropData.Instance.dic[ctrl.dropId][0].id, DropType.EQUIP);
				break;
			case DropType.ITEM:
				base.gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(ClientDropData.Instance.dic[ctrl.dropId][0].id, DropType.ITEM);
				break;
			default:
				// Any other drop type gets no tap handler.
				base.gameObject.GetComponent<GameUI_Ctrl_Icon>().CloseCollider();
				break;
			}
		}
		if (isDisplay)
		{
			SetCanGot();
		}
		else
		{
			SetCanNotGot();
		}
	}

	public void DisplayIcon()
	{
		Root.SetActive(true);
	}

	public void HideIcon()
	{
		Root.SetActive(false);
		base.gameObject.GetComponent<GameUI_Ctrl_Icon>().CloseCollider();
	}

	private void SetCanGot()
	{
		// Full white means no tint. The frame is tinted only while active, so a hidden frame keeps
		// its colour.
		Icon.color = new Color(1f, 1f, 1f, 1f);
		if (icon_Bg.gameObject.activeSelf)
		{
			icon_Bg.color = new Color(1f, 1f, 1f, 1f);
		}
	}

	private void SetCanNotGot()
	{
		// Half-bright RGB at full alpha greys out entries not yet obtainable.
		Icon.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		if (icon_Bg.gameObject.activeSelf)
		{
			icon_Bg.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
	}
}
