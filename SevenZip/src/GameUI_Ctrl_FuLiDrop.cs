/*
 * Fills one reward tile from an OpDropCtrl. Init picks the data table and icon loader by the
 * drop's type, writes the name and an "x"+count label, and switches the quality background and the
 * suiPian marker. Both overlays are turned off first so that a reused tile starts clean, and each
 * case turns on only what it needs. An unknown type hides the whole tile. OnDestroy drops the two
 * texture references.
 */
using UnityEngine;

public class GameUI_Ctrl_FuLiDrop : MonoBehaviour {
	public UILabel label_Name;
	public UILabel label_Count;
	public GameObject suiPian;
	public UITexture tx_Icon;
	public UITexture tx_Icon_Bg;

	void OnDestroy() {
		tx_Icon = null;
		tx_Icon_Bg = null;
	}

	/// <summary>
	/// dropId must be a key in the table that dropType selects, because each case reads the
	/// returned control's fields directly.
	/// </summary>
	public void Init(OpDropCtrl dropCtrl)
	{
		suiPian.SetActive(false);
		this.tx_Icon_Bg.gameObject.SetActive(false);
		switch((DropType)dropCtrl.dropType){
		// Cards get a quality frame loaded through LoadPetIcon from "Q_Lv" plus the quality, e.g.
		// quality 3 gives "Q_Lv3".
		case DropType.CARD:
			ClientCardCtrl clientCardCtrl=ClientCardData.Instance.GetClientCardCtrl(dropCtrl.dropId);
			label_Name.text=clientCardCtrl.name;
			label_Count.text="x"+dropCtrl.count;
			tx_Icon.mainTexture=HxSingleton<HxIO>.Ins.LoadPetIcon(clientCardCtrl.icon);
			tx_Icon_Bg.mainTexture=HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv"+clientCardCtrl.quality);
			this.tx_Icon_Bg.gameObject.SetActive(true);
			break;
		// Card chips show the same as a card, and also turn on the suiPian marker.
		case DropType.CardChip:
			ClientCardCtrl chipCardCtrl = ClientCardData.Instance.GetClientCardCtrl(dropCtrl.dropId);
			label_Name.text = chipCardCtrl.name;
			label_Count.text = "x" + dropCtrl.count;
			tx_Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(chipCardCtrl.icon);
			tx_Icon_Bg.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + chipCardCtrl.quality);
			this.tx_Icon_Bg.gameObject.SetActive(true);
			suiPian.SetActive(true);
			break;
		// Equipment leaves tx_Icon_Bg hidden, so no quality frame shows.
		case DropType.EQUIP:
			ClientEquipmentCtrl ClientEquipmentCtrl = ClientEquipment.Instance.GetEquipCtrl(dropCtrl.dropId);
			label_Name.text = ClientEquipmentCtrl.name;
			label_Count.text = "x" + dropCtrl.count;
			tx_Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipmentCtrl.icon);
			break;
		case DropType.EquipmentChip:
			ClientEquipmentCtrl ClientEquipmentCtrl1 = ClientEquipment.Instance.GetEquipCtrl(dropCtrl.dropId);
			label_Name.text = ClientEquipmentCtrl1.name;
			label_Count.text = "x" + dropCtrl.count;
			tx_Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(ClientEquipmentCtrl1.icon);
			suiPian.SetActive(true);
			break;
		// Items, gold and gems show tx_Icon_Bg with whatever texture it already holds, since these
		// cases load no new background.
		case DropType.ITEM:
			ClientItemCtrl clientItemCtrl=ClientItemData.Instance.GetClientItemCtrl(dropCtrl.dropId);
			label_Name.text=clientItemCtrl.name;
			label_Count.text="x"+dropCtrl.count;
			tx_Icon.mainTexture=HxSingleton<HxIO>.Ins.LoadItem(clientItemCtrl.icon);
			this.tx_Icon_Bg.gameObject.SetActive(true);
			break;
		// Gold and gems take their name from the language table and their icon from LoadOther with
		// a fixed key.
		case DropType.GOLD:
			label_Name.text=ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_166);
			label_Count.text="x"+dropCtrl.count;
			tx_Icon.mainTexture=HxSingleton<HxIO>.Ins.LoadOther("gold");
			this.tx_Icon_Bg.gameObject.SetActive(true);
			break;
		case DropType.GEM:
			label_Name.text=ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
			label_Count.text="x"+dropCtrl.count;
			tx_Icon.mainTexture=HxSingleton<HxIO>.Ins.LoadOther("gem");
			this.tx_Icon_Bg.gameObject.SetActive(true);
			break;
		// Any other type hides the tile, but the count label below is still set.
		default:
			gameObject.SetActive(false);
			break;
		}
		// A count of one or less hides the "x" label; a larger count shows it again on a reused
		// tile.
		if(dropCtrl.count<=1){
			label_Count.gameObject.SetActive(false);
		} else {
			label_Count.gameObject.SetActive(true);
		}
	}
}
