using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One fight's result panel. It reveals its drops one by one, then asks the list for the next
/// panel.
/// </summary>
public class GameUI_Ctrl_BattleQuickResults : MonoBehaviour
{
	public UILabel label_Count;

	public UILabel label_ExpCount;

	public UILabel label_GoldCount;

	public Transform PrefabRoot;

	public Transform bg;

	public GameObject prefab_Ctrl_Drop;

	private List<GameObject> list_DropOb;

	private Dictionary<string, DropCtrl> dic_drop;

	/// <summary>
	/// Y offset of the last drop row: 0 for one row, -100 for each row after that. The list reads
	/// it to push later panels down.
	/// </summary>
	public int DropOffy;

	public void Init(List<DropCtrl> list, int exp, int fightIndex)
	{
		label_Count.text = fightIndex.ToString();
		// Entries with the same id are merged by adding their counts into the first DropCtrl, so
		// the caller's object is changed in place.
		dic_drop = new Dictionary<string, DropCtrl>();
		foreach (DropCtrl item in list)
		{
			if (dic_drop.ContainsKey(item.id))
			{
				dic_drop[item.id].count += item.count;
			}
			else
			{
				dic_drop.Add(item.id, item);
			}
		}
		label_ExpCount.text = exp.ToString();
		list_DropOb = new List<GameObject>();
		int num = 0;
		GameObject gameObject = null;
		GameUI_Ctrl_BattleQuickDrop gameUI_Ctrl_BattleQuickDrop = null;
		foreach (DropCtrl value in dic_drop.Values)
		{
			DropType type = (DropType)value.type;
			// Gold gets no icon, only the gold label, and does not take a grid slot.
			if (type != DropType.GOLD)
			{
				gameObject = (Object.Instantiate(prefab_Ctrl_Drop) as GameObject);
				gameObject.transform.parent = PrefabRoot;
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.transform.localScale = Vector3.one;
				gameObject.name = "Drop" + num;
				// Four per row: x is -160, -55, 50, 155. For example, num 5 gives x -55 and y
				// -100.
				int num2 = -160 + num % 4 * 105;
				// Set on each icon, so it ends with the row of the last one.
				DropOffy = num / 4 * -100;
				gameObject.transform.localPosition = new Vector3(num2, DropOffy);
				gameUI_Ctrl_BattleQuickDrop = gameObject.GetComponent<GameUI_Ctrl_BattleQuickDrop>();
			}
			switch (type)
			{
			case DropType.CARD:
			case DropType.CardChip:
			{
				ClientCardCtrl clientCardCtrl = ClientCardData.Instance.GetClientCardCtrl(value.id);
				gameUI_Ctrl_BattleQuickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(clientCardCtrl.icon);
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + clientCardCtrl.quality);
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.gameObject.SetActive(true);
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.transform.localScale = new Vector3(80f, 80f, 0f);
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.transform.localPosition = new Vector3(0f, 0f, 0f);
				// Without an instance id, the LANG_310 text is added to the name before the count.
				if (value.insId == null || value.insId.Equals(string.Empty))
				{
					gameUI_Ctrl_BattleQuickDrop.label_Name.text = clientCardCtrl.name + " " + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310) + "X" + value.count;
				}
				else
				{
					gameUI_Ctrl_BattleQuickDrop.label_Name.text = clientCardCtrl.name + "X" + value.count;
				}
				gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(value.id, DropType.CARD);
				list_DropOb.Add(gameObject);
				num++;
				break;
			}
			case DropType.EQUIP:
			case DropType.EquipmentChip:
			{
				ClientEquipmentCtrl equipCtrl = ClientEquipment.Instance.GetEquipCtrl(value.id);
				gameUI_Ctrl_BattleQuickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equipCtrl.icon);
				if (value.insId == null || value.insId.Equals(string.Empty))
				{
					gameUI_Ctrl_BattleQuickDrop.label_Name.text = equipCtrl.name + " " + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310) + "X" + value.count;
				}
				else
				{
					gameUI_Ctrl_BattleQuickDrop.label_Name.text = equipCtrl.name + "X" + value.count;
				}
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.gameObject.SetActive(false);
				gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(value.id, DropType.EQUIP);
				list_DropOb.Add(gameObject);
				num++;
				break;
			}
			case DropType.GOLD:
				label_GoldCount.text = "X" + value.count;
				break;
			case DropType.GEM:
				gameUI_Ctrl_BattleQuickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("Gem");
				gameUI_Ctrl_BattleQuickDrop.label_Name.text = "GemsX" + value.count;
				// Gems have no detail view, so the click is turned off and Init is not called.
				gameUI_Ctrl_BattleQuickDrop.collider.enabled = false;
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.gameObject.SetActive(false);
				list_DropOb.Add(gameObject);
				num++;
				break;
			case DropType.SKILL:
			case DropType.SkillChip:
			{
				ClientSkillCtrl clientSkillCtrl = ClientSkillData.Instance.GetClientSkillCtrl(value.id);
				gameUI_Ctrl_BattleQuickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(clientSkillCtrl.icon);
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill("Q_" + clientSkillCtrl.quality);
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.gameObject.SetActive(true);
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.transform.localScale = new Vector3(90f, 90f, 0f);
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.transform.localPosition = new Vector3(0f, 0f, -2f);
				if (value.insId == null || value.insId.Equals(string.Empty))
				{
					gameUI_Ctrl_BattleQuickDrop.label_Name.text = clientSkillCtrl.name + " " + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310) + "X" + value.count;
				}
				else
				{
					gameUI_Ctrl_BattleQuickDrop.label_Name.text = clientSkillCtrl.name + "X" + value.count;
				}
				gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(value.id, DropType.SKILL);
				list_DropOb.Add(gameObject);
				num++;
				break;
			}
			case DropType.ITEM:
			{
				ClientItemCtrl clientItemCtrl = ClientItemData.Instance.GetClientItemCtrl(value.id);
				gameUI_Ctrl_BattleQuickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadItem(clientItemCtrl.icon);
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.gameObject.SetActive(true);
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.transform.localScale = new Vector3(80f, 80f, 0f);
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.transform.localPosition = new Vector3(0f, 0f, 0f);
				gameUI_Ctrl_BattleQuickDrop.label_Name.text = clientItemCtrl.name + "X" + value.count;
				gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(value.id, type);
				list_DropOb.Add(gameObject);
				num++;
				break;
			}
			case DropType.MEDLCHIP:
				gameUI_Ctrl_BattleQuickDrop.Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadMedal(ClientMedalData.Instance.GetMedalChipIcon(value.id), false);
				// The medal name is looked up by the part of the id before the first '_'.
				gameUI_Ctrl_BattleQuickDrop.label_Name.text = ClientMedalData.Instance.medalDatas[value.id.Split('_')[0]].name + " " + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310) + "X" + value.count;
				gameUI_Ctrl_BattleQuickDrop.Icon_BG.gameObject.SetActive(false);
				list_DropOb.Add(gameObject);
				gameObject.GetComponent<GameUI_Ctrl_Icon>().Init(value.id, type);
				num++;
				break;
			}
		}
		// The background grows by one scale unit per pixel of extra rows. Three rows give DropOffy
		// -200, so y grows by 200.
		bg.transform.localScale += new Vector3(0f, (float)Mathf.Abs(DropOffy));
		StartCoroutine(StartPlay());
	}

	/// <summary>
	/// Waits 1s, then shows each drop 0.2s apart. With 5 drops, the last appears at 1.8s and
	/// ShowOver runs at 2.0s.
	/// </summary>
	private IEnumerator StartPlay()
	{
		int index = 0;
		yield return new WaitForSeconds(1f);
		while (index < list_DropOb.Count)
		{
			list_DropOb[index].SetActive(true);
			index++;
			yield return new WaitForSeconds(0.2f);
		}
		ShowOver();
	}

	/// <summary>
	/// Keeps the chain going. The next panel appears only after this one finishes.
	/// </summary>
	public void ShowOver()
	{
		GameUI_BattleQuickFightUI.Ins.StartShowResults();
	}
}
