/*
 * Builds a row of top reward previews when the object wakes. For each entry in GameActivities'
 * topDrops it sets the icon, background, count and type marker of the slot at the same index.
 * Cards and card chips share the card icon path, equipment and equipment chips share the equipment
 * path, and chips add a one-character type marker. Gems and gold get stock icons and have their
 * click collider closed, and drop types outside the switch leave their slot as it was.
 */
using UnityEngine;

public class GameUI_Ctrl_ExRewardItemManager : MonoBehaviour
{
	public GameObject[] items;

	public UITexture[] item_bgs;

	public UITexture[] item_icons;

	public UILabel[] item_count;

	public UILabel[] item_type;

	private void Awake()
	{
		InitItems();
	}

	private void InitItems()
	{
		OpDropCtrl[] topDrops = GameActivities.Instance.topDrops;
		// Slot arrays are indexed by drop position, so each array needs at least as many entries
		// as topDrops.
		for (int i = 0; i < topDrops.Length; i++)
		{
			DropType dropType = (DropType)topDrops[i].dropType;
			switch (dropType)
			{
			case DropType.CARD:
			{
				// Card drops take the icon from the card's icon name and the background from its
				// quality (quality 3 loads Q_Lv3), scaled to 90.
				items[i].GetComponent<GameUI_Ctrl_Icon>().Init(topDrops[i].dropId, DropType.CARD);
				ClientCardCtrl clientCardCtrl = ClientCardData.Instance.GetClientCardCtrl(topDrops[i].dropId);
				item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(clientCardCtrl.icon);
				item_bgs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + clientCardCtrl.quality);
				item_bgs[i].transform.localScale = new Vector3(90f, 90f, 0f);
				item_count[i].text = "X" + topDrops[i].count;
				item_type[i].text = string.Empty;
				break;
			}
			case DropType.CardChip:
			{
				// Chips set up the icon component the same way as a full card and differ only by
				// the type marker.
				items[i].GetComponent<GameUI_Ctrl_Icon>().Init(topDrops[i].dropId, DropType.CARD);
				ClientCardCtrl clientCardCtrl = ClientCardData.Instance.GetClientCardCtrl(topDrops[i].dropId);
				item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(clientCardCtrl.icon);
				item_bgs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + clientCardCtrl.quality);
				item_bgs[i].transform.localScale = new Vector3(90f, 90f, 0f);
				item_count[i].text = "X" + topDrops[i].count;
				// The marker is the first character of a localized string.
				item_type[i].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_53).Substring(0, 1);
				break;
			}
			case DropType.EQUIP:
			{
				items[i].GetComponent<GameUI_Ctrl_Icon>().Init(topDrops[i].dropId, DropType.EQUIP);
				ClientEquipmentCtrl equipCtrl = ClientEquipment.Instance.GetEquipCtrl(topDrops[i].dropId);
				item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl.icon);
				// Equipment has no quality background, so the background object is hidden.
				item_bgs[i].gameObject.SetActive(false);
				item_count[i].text = "X" + topDrops[i].count;
				item_type[i].text = string.Empty;
				break;
			}
			case DropType.EquipmentChip:
			{
				items[i].GetComponent<GameUI_Ctrl_Icon>().Init(topDrops[i].dropId, DropType.EQUIP);
				ClientEquipmentCtrl equipCtrl = ClientEquipment.Instance.GetEquipCtrl(topDrops[i].dropId);
				item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl.icon);
				item_bgs[i].gameObject.SetActive(false);
				item_count[i].text = "X" + topDrops[i].count;
				item_type[i].text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_50).Substring(0, 1);
				break;
			}
			case DropType.GEM:
				// Gem and gold slots close the icon collider and use the shared bg background
				// scaled to 80 instead of 90.
				items[i].GetComponent<GameUI_Ctrl_Icon>().CloseCollider();
				item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gem");
				item_bgs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
				item_bgs[i].transform.localScale = new Vector3(80f, 80f, 0f);
				item_count[i].text = "X" + topDrops[i].count;
				item_type[i].text = string.Empty;
				break;
			case DropType.GOLD:
				items[i].GetComponent<GameUI_Ctrl_Icon>().CloseCollider();
				item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadOther("gold");
				item_bgs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
				item_bgs[i].transform.localScale = new Vector3(80f, 80f, 0f);
				item_count[i].text = "X" + topDrops[i].count;
				item_type[i].text = string.Empty;
				break;
			case DropType.ITEM:
			{
				// Items use the shared bg background at scale 90.
				items[i].GetComponent<GameUI_Ctrl_Icon>().Init(topDrops[i].dropId, DropType.ITEM);
				ClientItemCtrl clientItemCtrl = ClientItemData.Instance.GetClientItemCtrl(topDrops[i].dropId);
				item_icons[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem(clientItemCtrl.icon);
				item_bgs[i].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
				item_bgs[i].transform.localScale = new Vector3(90f, 90f, 0f);
				item_count[i].text = "X" + topDrops[i].count;
				item_type[i].text = string.Empty;
				break;
			}
			}
		}
	}

	private void Close()
	{
		// Hides the preview row without destroying it.
		base.gameObject.SetActive(false);
	}
}
