/*
 * Builds one fight's result panel. Init merges the drop list by id, shows the fight number and
 * exp, and lays out one drop object per non-gold entry, four per row. Gold goes to its own label,
 * and bg is stretched to cover the extra rows. StartPlay then reveals the drops one by one.
 * ShowOver then calls GameUI_BattleQuickFightUI.StartShowResults, which places the next panel. The
 * parent reads DropOffy to push later panels down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_BattleQuickResults : MonoBehaviour
{
	public UILabel label_Count;

	public UILabel label_ExpCount;

	public UILabel label_GoldCount;

	public Transform PrefabRoot;

	public Transform bg;

	public GameObject prefab_Ctrl_Drop;

	/// <summary>
	/// These are the placed drop objects in layout order, and StartPlay activates them in this
	/// order.
	/// </summary>
	private List<GameObject> list_DropOb;

	private Dictionary<string, DropCtrl> dic_drop;

	/// <summary>
	/// This is the y of the last placed row: 0, -100, -200 and so on. It stays 0 if no non-gold
	/// drop was placed.
	/// </summary>
	public int DropOffy;

	public void Init(List<DropCtrl> list, int exp, int fightIndex)
	{
		label_Count.text = fightIndex.ToString();
		dic_drop = new Dictionary<string, DropCtrl>();
		foreach (DropCtrl item in list)
		{
			if (dic_drop.ContainsKey(item.id))
			{
				// A repeated id adds its count into the first DropCtrl with that id, which changes
				// that object. For example, counts 2 and 3 for "a" become one entry of 5.
				dic_drop[item.id].count += item.count;
			}
			else
			{
				dic_drop.Add(item.id, item);
			}
		}
		label_ExpCount.text = exp.ToString();
		list_DropOb = new List<GameObject>();
		int dropIndex = 0;
		GameObject dropObj = null;
		GameUI_Ctrl_BattleQuickDrop quickDrop = null;
		foreach (DropCtrl value in dic_drop.Values)
		{
			DropType type = (DropType)value.type;
			// Gold gets no object and does not advance dropIndex, so it takes no grid slot.
			if (type != DropType.GOLD)
			{
				dropObj = (Object.Instantiate(prefab_Ctrl_Drop) as GameObject);
				dropObj.transform.parent = PrefabRoot;
				dropObj.transform.localRotation = Quaternion.identity;
				dropObj.transform.localScale = Vector3.one;
				dropObj.name = "Drop" + dropIndex;
				// Four per row: x is -160, -55, 50, 155. For example, dropIndex 5 gives x -55 and y
				// -100.
				int posX = -160 + dropIndex % 4 * 105;
				DropOffy = dropIndex / 4 * -100;
				dropObj.transform.localPosition = new Vector3(posX, DropOffy);
				quickDrop = dropObj.GetComponent<GameUI_Ctrl_BattleQuickDrop>();
			}
			switch (type)
			{
			case DropType.CARD:
			case DropType.CardChip:
			{
				ClientCardCtrl clientCardCtrl = ClientCardData.Instance.GetClientCardCtrl(value.id);
				quickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(clientCardCtrl.icon);
				quickDrop.Icon_BG.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + clientCardCtrl.quality);
				quickDrop.Icon_BG.gameObject.SetActive(true);
				quickDrop.Icon_BG.transform.localScale = new Vector3(80f, 80f, 0f);
				quickDrop.Icon_BG.transform.localPosition = new Vector3(0f, 0f, 0f);
				// A null or empty insId adds the LANG_310 text before the count. With an instance
				// id, only the name and count are shown.
				if (value.insId == null || value.insId.Equals(string.Empty))
				{
					quickDrop.label_Name.text = clientCardCtrl.name + " " + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310) + "X" + value.count;
				}
				else
				{
					quickDrop.label_Name.text = clientCardCtrl.name + "X" + value.count;
				}
				dropObj.GetComponent<GameUI_Ctrl_Icon>().Init(value.id, DropType.CARD);
				list_DropOb.Add(dropObj);
				dropIndex++;
				break;
			}
			case DropType.EQUIP:
			case DropType.EquipmentChip:
			{
				ClientEquipmentCtrl equipCtrl = ClientEquipment.Instance.GetEquipCtrl(value.id);
				quickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl.icon);
				if (value.insId == null || value.insId.Equals(string.Empty))
				{
					quickDrop.label_Name.text = equipCtrl.name + " " + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310) + "X" + value.count;
				}
				else
				{
					quickDrop.label_Name.text = equipCtrl.name + "X" + value.count;
				}
				quickDrop.Icon_BG.gameObject.SetActive(false);
				dropObj.GetComponent<GameUI_Ctrl_Icon>().Init(value.id, DropType.EQUIP);
				list_DropOb.Add(dropObj);
				dropIndex++;
				break;
			}
			case DropType.GOLD:
				label_GoldCount.text = "X" + value.count;
				break;
			case DropType.GEM:
				quickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("Gem");
				quickDrop.label_Name.text = "GemsX" + value.count;
				// Gems have no GameUI_Ctrl_Icon init and their collider is turned off.
				quickDrop.collider.enabled = false;
				quickDrop.Icon_BG.gameObject.SetActive(false);
				list_DropOb.Add(dropObj);
				dropIndex++;
				break;
			case DropType.SKILL:
			case DropType.SkillChip:
			{
				ClientSkillCtrl clientSkillCtrl = ClientSkillData.Instance.GetClientSkillCtrl(value.id);
				quickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(clientSkillCtrl.icon);
				quickDrop.Icon_BG.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill("Q_" + clientSkillCtrl.quality);
				quickDrop.Icon_BG.gameObject.SetActive(true);
				quickDrop.Icon_BG.transform.localScale = new Vector3(90f, 90f, 0f);
				quickDrop.Icon_BG.transform.localPosition = new Vector3(0f, 0f, -2f);
				if (value.insId == null || value.insId.Equals(string.Empty))
				{
					quickDrop.label_Name.text = clientSkillCtrl.name + " " + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310) + "X" + value.count;
				}
				else
				{
					quickDrop.label_Name.text = clientSkillCtrl.name + "X" + value.count;
				}
				dropObj.GetComponent<GameUI_Ctrl_Icon>().Init(value.id, DropType.SKILL);
				list_DropOb.Add(dropObj);
				dropIndex++;
				break;
			}
			case DropType.ITEM:
			{
				ClientItemCtrl clientItemCtrl = ClientItemData.Instance.GetClientItemCtrl(value.id);
				quickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(clientItemCtrl.icon);
				quickDrop.Icon_BG.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
				quickDrop.Icon_BG.gameObject.SetActive(true);
				quickDrop.Icon_BG.transform.localScale = new Vector3(80f, 80f, 0f);
				quickDrop.Icon_BG.transform.localPosition = new Vector3(0f, 0f, 0f);
				quickDrop.label_Name.text = clientItemCtrl.name + "X" + value.count;
				dropObj.GetComponent<GameUI_Ctrl_Icon>().Init(value.id, type);
				list_DropOb.Add(dropObj);
				dropIndex++;
				break;
			}
			case DropType.MEDLCHIP:
				quickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadMedal(ClientMedalData.Instance.GetMedalChipIcon(value.id), false);
				// The medal name is looked up by the part of the id before the first '_'.
				quickDrop.label_Name.text = ClientMedalData.Instance.medalDatas[value.id.Split('_')[0]].name + " " + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310) + "X" + value.count;
				quickDrop.Icon_BG.gameObject.SetActive(false);
				list_DropOb.Add(dropObj);
				dropObj.GetComponent<GameUI_Ctrl_Icon>().Init(value.id, type);
				dropIndex++;
				break;
			}
		}
		// bg grows by the row offset: 6 drops end at DropOffy -100, adding 100 to its y scale.
		bg.transform.localScale += new Vector3(0f, Mathf.Abs(DropOffy));
		StartCoroutine(StartPlay());
	}

	private IEnumerator StartPlay()
	{
		int index = 0;
		// There is a 1 s wait, then one drop every 0.2 s. With 3 drops, the last appears at 1.4 s
		// and ShowOver runs at 1.6 s.
		yield return new WaitForSeconds(1f);
		while (index < list_DropOb.Count)
		{
			list_DropOb[index].SetActive(true);
			index++;
			yield return new WaitForSeconds(0.2f);
		}
		ShowOver();
	}

	public void ShowOver()
	{
		// This hands control back so the parent places the next fight's panel, or shows OK after
		// the last one.
		GameUI_BattleQuickFightUI.Ins.StartShowResults();
	}
}
