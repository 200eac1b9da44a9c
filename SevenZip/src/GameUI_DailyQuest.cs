/*
 * Shows daily-quest progress as a point bar with reward chests at point thresholds, plus a list of
 * quest rows that is recycled as it scrolls. Awake registers two server callbacks and hides the
 * UI, and Start requests data. The refresh callback then sets the chest states, builds one entry
 * per quest type, and only after that reveals the UI. Tapping a chest saves its slot number, which
 * is one above its position in progressCtrl, and opens a reward preview. ClickGetAward claims that
 * chest's award, and the award callback reads the same slot to grey it out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_DailyQuest : GameUI
{
	public static GameUI_DailyQuest Ins;

	public UILabel label_CurrentPoint;

	public UISlider progressBar;

	public GameObject eff_Progress;

	public GameUI_Ctrl_DailQuestProgress[] progressCtrl;

	/// <summary>
	/// Parallel lists with one entry per quest type, in ClientQuestData order: the quest step to
	/// show, the player's done count for that type, and the type itself. A row reads all three at
	/// the same position.
	/// </summary>
	private List<ClientDailyQuestCtrl> list_DialyData = new List<ClientDailyQuestCtrl>();

	private List<int> list_DialyCount = new List<int>();

	private List<eDailyQuestType> list_DialyType = new List<eDailyQuestType>();

	public List<GameUI_Ctrl_DailyQuest> list_DialyCtrl;

	public UILabel label_Drop_Point;

	public UITexture[] drop_Icon;

	public UITexture[] drop_Bg;

	public UILabel[] drop_Count;

	public GameObject bt_CanGet;

	public GameObject bt_CanNoGet;

	public GameObject AwardRoot;

	public GameObject Root;

	public GameObject triggerObj;

	/// <summary>
	/// Points from the last refresh. The bar shows point / 100 clamped to 0..1, so 50 points fills
	/// half the bar and 120 points fills all of it.
	/// </summary>
	private int point;

	/// <summary>
	/// Vertical gap between two adjacent rows in local space, measured from the first two rows.
	/// CheckPos moves a row by seven times this gap to wrap it to the other end.
	/// </summary>
	private float offect;

	/// <summary>
	/// True when there are seven or more entries, which turns on per-frame recycling in Update.
	/// </summary>
	private bool needChange;

	/// <summary>
	/// Slot number of the chest last opened in the preview, one above its position in progressCtrl.
	/// It stays zero until a chest is tapped.
	/// </summary>
	private int getAwardTempIndex;

	/// <summary>
	/// Award ids already claimed. The set is rebuilt on each refresh and grows when a claim
	/// succeeds; a repeated id makes Add throw.
	/// </summary>
	private Dictionary<string, bool> dic_GetAward;

	/// <summary>
	/// Position in progressCtrl of the last chest whose threshold is met, or -1 when none is met.
	/// </summary>
	private int effIndex;

	private void OnDestroy()
	{
		// Unsubscribing first stops server callbacks from reaching this destroyed panel. The loop
		// indexes drop_Bg and drop_Count by drop_Icon's length, so they must be at least as long.
		this.UnitCallBack();
		for (int i = 0; i < this.drop_Icon.Length; i++)
		{
			this.drop_Icon[i] = null;
			this.drop_Bg[i] = null;
			this.drop_Count[i] = null;
		}
		this.progressBar = null;
		GameUI_DailyQuest.Ins = null;
	}

	public override void CloseUI(GameUIType type)
	{
		base.CloseUI(type);
		UnityEngine.Object.Destroy(base.gameObject);
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	public override void InitCallBack()
	{
		base.InitCallBack();
		ServerQuest.Instance.dailyQuestRefreshDataCallBack += new ServerQuest.DailyQuestRefreshDataCallBack(this.HandledailyQuestRefreshDataCallBack);
		ServerQuest.Instance.getAwardDailyQuestCallBack += new ServerQuest.GetAwardDailyQuestCallBack(this.HandlegetAwardDailyQuestCallBack);
	}

	public override void UnitCallBack()
	{
		base.UnitCallBack();
		ServerQuest.Instance.dailyQuestRefreshDataCallBack -= new ServerQuest.DailyQuestRefreshDataCallBack(this.HandledailyQuestRefreshDataCallBack);
		ServerQuest.Instance.getAwardDailyQuestCallBack -= new ServerQuest.GetAwardDailyQuestCallBack(this.HandlegetAwardDailyQuestCallBack);
	}

	private void Awake()
	{
		GameUI_DailyQuest.Ins = this;
		this.InitCallBack();
		// uiCtrl stays hidden until the first refresh callback has filled the panel.
		this.uiCtrl.SetActive(false);
		this.AwardRoot.SetActive(false);
	}

	private void Start()
	{
		ServerQuest.Instance.DailyQuestRefreshData();
	}

	private void HandlegetAwardDailyQuestCallBack(List<GetItemCtrl> itemCtrl, string awardId)
	{
		GameUI_MainManager.uiManager.OpenGetItem(itemCtrl, base.transform);
		// The reply names only the award id, so the chest to grey out comes from
		// getAwardTempIndex, saved when the preview was opened.
		this.progressCtrl[this.getAwardTempIndex - 1].SetCannotGet();
		// The glow is turned off only if it was on the chest just claimed.
		if (this.effIndex == this.getAwardTempIndex - 1)
		{
			this.effIndex = -1;
			this.eff_Progress.SetActive(false);
		}
		this.AwardRoot.SetActive(false);
		// Recording the id stops later previews from offering this claim again.
		this.dic_GetAward.Add(awardId, true);
	}

	private void HandledailyQuestRefreshDataCallBack(ServerDailyQuestDataCtrl data)
	{
		this.point = data.point;
		this.progressBar.sliderValue = Mathf.Clamp01((float)this.point / 100f);
		this.label_CurrentPoint.text = this.point.ToString();
		Dictionary<string, ClientDailyQuestDropCtrl> datas_DailyQuestDrop = ClientQuestData.Instance.datas_DailyQuestDrop;
		this.dic_GetAward = new Dictionary<string, bool>();
		for (int i = 0; i < data.isAwards.Length; i++)
		{
			this.dic_GetAward.Add(data.isAwards[i], true);
		}
		// Each slot whose threshold the points reach overwrites effIndex, so it ends on the last
		// such slot in array order. For example, 65 points with thresholds 30, 60 and 90 gives
		// effIndex 1.
		this.effIndex = -1;
		for (int j = 0; j < this.progressCtrl.Length; j++)
		{
			int slotPoint = (int)this.progressCtrl[j].type;
			string awardId = string.Empty;
			bool isCanGet = false;
			// Each chest slot is matched to the drop entry whose point threshold equals the slot's
			// type value; with no match awardId stays empty and the lookup below throws.
			foreach (KeyValuePair<string, ClientDailyQuestDropCtrl> dropEntry in datas_DailyQuestDrop)
			{
				if (dropEntry.Value.point == slotPoint)
				{
					awardId = dropEntry.Key;
					break;
				}
			}
			// A reached chest is claimable only if its id is unclaimed. A chest that is not
			// reached stays false.
			if (this.point >= datas_DailyQuestDrop[awardId].point)
			{
				if (this.dic_GetAward.ContainsKey(awardId))
				{
					isCanGet = false;
				}
				else
				{
					isCanGet = true;
				}
				this.effIndex = j;
			}
			this.progressCtrl[j].InitData(isCanGet, awardId);
		}
		// The glow moves onto that chest's icon only while its award is unclaimed.
		if (this.effIndex >= 0 && !this.dic_GetAward.ContainsKey(this.progressCtrl[this.effIndex].awardId))
		{
			this.eff_Progress.transform.position = this.progressCtrl[this.effIndex].sprite_Icon.transform.position;
			this.eff_Progress.SetActive(true);
		}
		else
		{
			this.eff_Progress.SetActive(false);
		}
		Dictionary<eDailyQuestType, int> doneCountByType = new Dictionary<eDailyQuestType, int>();
		for (int k = 0; k < data.dailyTaskBeans.Length; k++)
		{
			// Done counts are keyed by type, so a type repeated in dailyTaskBeans makes Add throw.
			doneCountByType.Add((eDailyQuestType)data.dailyTaskBeans[k].type, data.dailyTaskBeans[k].count);
		}
		// For each type, the first step (keys "1", "2", ...) whose required count exceeds the done
		// count is picked, or the last step once all are done. With steps needing 3, 5 and 10, a
		// done count of 5 picks step 3, and 12 still picks step 3. A group key that is not an
		// integer makes int.Parse throw.
		foreach (KeyValuePair<string, Dictionary<string, ClientDailyQuestCtrl>> questGroup in ClientQuestData.Instance.datas_DailyQuest)
		{
			int doneCount = 0;
			eDailyQuestType questType = (eDailyQuestType)int.Parse(questGroup.Key);
			if (doneCountByType.ContainsKey(questType))
			{
				doneCount = doneCountByType[questType];
			}
			// If no key matches, for example when the keys don't run from 1 to Count, the row gets
			// this blank object.
			ClientDailyQuestCtrl item = new ClientDailyQuestCtrl();
			for (int l = 1; l <= questGroup.Value.Count; l++)
			{
				string key = l.ToString();
				if (questGroup.Value.ContainsKey(key))
				{
					if (doneCount < questGroup.Value[key].count)
					{
						item = questGroup.Value[key];
						break;
					}
					if (l == questGroup.Value.Count)
					{
						item = questGroup.Value[key];
						break;
					}
				}
			}
			this.list_DialyData.Add(item);
			this.list_DialyCount.Add(doneCount);
			this.list_DialyType.Add(questType);
		}
		this.uiCtrl.SetActive(true);
		this.InitListData();
	}

	private void Update()
	{
		if (this.needChange)
		{
			this.CheckPos();
		}
	}

	public void InitListData()
	{
		// The gap is read from rows 0 and 1, so at least two rows must exist.
		this.offect = this.list_DialyCtrl[0].gameObject.transform.localPosition.y - this.list_DialyCtrl[1].gameObject.transform.localPosition.y;
		// Seven rows form the recycled window. With fewer entries there is nothing to wrap, so
		// recycling stays off.
		if (this.list_DialyData.Count >= 7)
		{
			this.needChange = true;
		}
		else
		{
			this.needChange = false;
		}
		int count = this.list_DialyData.Count;
		// Row i shows entry i, and rows past the entry count are hidden.
		for (int i = 0; i < this.list_DialyCtrl.Count; i++)
		{
			if (i <= count - 1)
			{
				this.list_DialyCtrl[i].InitData(this.list_DialyData[i], this.list_DialyCount[i], this.list_DialyType[i]);
				this.list_DialyCtrl[i].gameObject.SetActive(true);
			}
			else
			{
				this.list_DialyCtrl[i].gameObject.SetActive(false);
			}
		}
	}

	public void CheckPos()
	{
		GameObject firstRow = this.list_DialyCtrl[0].gameObject;
		GameObject seventhRow = this.list_DialyCtrl[6].gameObject;
		// The world heights of rows 0 and 6, both measured from triggerObj, are added together.
		// The sum shows how far the seven-row window has drifted from the trigger. Below -135 the
		// bottom row wraps to the top; above 135 the top row wraps to the bottom.
		float firstRowOffset = firstRow.transform.position.y - this.triggerObj.transform.position.y;
		float seventhRowOffset = seventhRow.transform.position.y - this.triggerObj.transform.position.y;
		float offsetSum = firstRowOffset + seventhRowOffset;
		if (offsetSum < -135f)
		{
			if (!this.Topest())
			{
				// Moving up seven gaps puts the bottom row just above the current top row, and its
				// entry drops by 7, so entry 9 becomes entry 2. The list is rotated to match, so
				// position 0 is always the top row.
				this.list_DialyCtrl[6].gameObject.transform.localPosition += new Vector3(0f, this.offect * 7f, 0f);
				GameUI_Ctrl_DailyQuest item = this.list_DialyCtrl[6];
				this.list_DialyCtrl.RemoveAt(6);
				this.list_DialyCtrl.Insert(0, item);
				item.index -= 7;
				item.InitData(this.list_DialyData[item.index], this.list_DialyCount[item.index], this.list_DialyType[item.index]);
			}
		}
		else if (offsetSum > 135f && !this.Butest())
		{
			// In the mirror case, the top row moves seven gaps below the bottom row and shows the
			// entry seven later, so entry 3 becomes entry 10.
			this.list_DialyCtrl[0].gameObject.transform.localPosition -= new Vector3(0f, this.offect * 7f, 0f);
			GameUI_Ctrl_DailyQuest item = this.list_DialyCtrl[0];
			this.list_DialyCtrl.RemoveAt(0);
			this.list_DialyCtrl.Add(item);
			item.index += 7;
			item.InitData(this.list_DialyData[item.index], this.list_DialyCount[item.index], this.list_DialyType[item.index]);
		}
	}

	/// <summary>
	/// True when the top row already shows entry 0, so there is no earlier entry to wrap in.
	/// </summary>
	public bool Topest()
	{
		return this.list_DialyCtrl[0].index == 0;
	}

	public bool Butest()
	{
		// True when the bottom row, at position 6, shows the last entry.
		return this.list_DialyCtrl[6].index == this.list_DialyData.Count - 1;
	}

	public void Close()
	{
		this.CloseUI(GameUIType.NONE);
	}

	public void GetDailyQuestAward(string awardId, int index)
	{
		// The slot is saved for ClickGetAward. The claim button shows only when the points reach
		// the threshold and the id is unclaimed; otherwise the disabled button shows.
		this.getAwardTempIndex = index;
		ClientDailyQuestDropCtrl clientDailyQuestDropCtrl = ClientQuestData.Instance.datas_DailyQuestDrop[awardId];
		ClientDropCtrl[] drops = ClientDropData.Instance.dic[clientDailyQuestDropCtrl.dropId];
		this.label_Drop_Point.text = clientDailyQuestDropCtrl.point.ToString();
		if (this.point >= clientDailyQuestDropCtrl.point && !this.dic_GetAward.ContainsKey(awardId))
		{
			this.bt_CanGet.SetActive(true);
			this.bt_CanNoGet.SetActive(false);
		}
		else
		{
			this.bt_CanGet.SetActive(false);
			this.bt_CanNoGet.SetActive(true);
		}
		// Every icon cell is hidden first, so cells left over from a chest with more drops don't
		// stay visible.
		for (int i = 0; i < this.drop_Icon.Length; i++)
		{
			this.drop_Icon[i].transform.parent.gameObject.SetActive(false);
		}
		for (int j = 0; j < drops.Length; j++)
		{
			// At most four drops are shown, and extra drops are ignored.
			if (j >= 4)
			{
				break;
			}
			InfecDropCtrl infecDropView = ClientDropData.Instance.GetInfecDropView(drops[j]);
			this.drop_Icon[j].transform.parent.gameObject.SetActive(true);
			this.drop_Icon[j].mainTexture = infecDropView.icon;
			if (infecDropView.qualityIcon != null)
			{
				this.drop_Bg[j].mainTexture = infecDropView.qualityIcon;
				this.drop_Bg[j].gameObject.SetActive(true);
			}
			else
			{
				this.drop_Bg[j].gameObject.SetActive(false);
			}
			this.drop_Count[j].text = "X" + infecDropView.count.ToString();
			GameUI_Ctrl_Icon iconCtrl = this.drop_Icon[j].transform.parent.gameObject.GetComponent<GameUI_Ctrl_Icon>();
			// Cards, equipment and items get a tappable icon keyed by the drop id. Any other drop
			// type has its collider turned off.
			switch (infecDropView.type)
			{
			case DropType.CARD:
				iconCtrl.Init(drops[j].id, DropType.CARD);
				break;
			case DropType.EQUIP:
				iconCtrl.Init(drops[j].id, DropType.EQUIP);
				break;
			case DropType.ITEM:
				iconCtrl.Init(drops[j].id, DropType.ITEM);
				break;
			default:
				iconCtrl.CloseCollider();
				break;
			}
		}
		this.AwardRoot.SetActive(true);
	}

	public void ClickGetAward()
	{
		// The award id is read from the chest at the slot saved when the preview opened.
		ServerQuest.Instance.GetAwardDailyQuest(this.progressCtrl[this.getAwardTempIndex - 1].awardId);
	}

	public void ClickCloseAwardUI()
	{
		this.AwardRoot.SetActive(false);
	}

	/// <summary>
	/// Each gated case closes this panel and opens the target only when the player level reaches
	/// the type's open level. Otherwise it breaks early, and the check after the switch shows a
	/// message with the required level appended.
	/// </summary>
	public void GoSkip(eDailyQuestType eType)
	{
		// openLevel stays 0 for unlisted types and for equipment upgrade, so the level warning below
		// never shows for them.
		int openLevel = 0;
		switch (eType)
		{
		// PvE battle has no level gate.
		case eDailyQuestType.TypeBattlePVE:
			this.CloseUI(GameUIType.NONE);
			GameUI_MainManager.uiManager.GoToBattle();
			break;
		case eDailyQuestType.TypeBattleElite:
			openLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_EliteBattle);
			if (GamePlayer.Instance.data.playerLevel < openLevel)
			{
				break;
			}
			this.CloseUI(GameUIType.NONE);
			GameUI_Con_EliteBattle.Ins.InstanceUIObj();
			break;
		case eDailyQuestType.TypeBattleMedal:
			openLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Cultivate_Medal);
			if (GamePlayer.Instance.data.playerLevel < openLevel)
			{
				break;
			}
			this.CloseUI(GameUIType.NONE);
			GameUI_Con_Medal.Ins.InstanceUIObj();
			break;
		case eDailyQuestType.TypeBattlePVP:
			openLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Rank);
			if (GamePlayer.Instance.data.playerLevel < openLevel)
			{
				break;
			}
			this.CloseUI(GameUIType.NONE);
			GameUI_Con_Rank.Ins.InstanceUIObj();
			break;
		case eDailyQuestType.TypeEquipUpgrade:
			openLevel = 0;
			this.CloseUI(GameUIType.NONE);
			GameUI_Con_Bag_Equipment.Ins.InstanceUIObj();
			break;
		case eDailyQuestType.TypeExplore:
			openLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.MainMenu_Explore);
			if (GamePlayer.Instance.data.playerLevel < openLevel)
			{
				break;
			}
			this.CloseUI(GameUIType.NONE);
			// After closing, navigation uses QuestNavCtrl if it exists, otherwise the field-map
			// camera. When neither exists, the panel only closes.
			if (QuestNavCtrl.instance != null)
			{
				QuestNavCtrl.instance.BeginNavExplore();
			}
			else if (FieldMapCameraCtrl.instance != null)
			{
				FieldMapCameraCtrl.instance.NavGoToCity();
			}
			break;
		case eDailyQuestType.TypeInfec:
			openLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_FuBen_God);
			if (GamePlayer.Instance.data.playerLevel < openLevel)
			{
				break;
			}
			this.CloseUI(GameUIType.NONE);
			GameUI_Con_GodMain.Ins.InstanceUIObj();
			break;
		case eDailyQuestType.TypePetPotential:
			openLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Pet_Potential);
			if (GamePlayer.Instance.data.playerLevel < openLevel)
			{
				break;
			}
			this.CloseUI(GameUIType.NONE);
			GameUI_Con_Bag_Pet.Ins.InstanceUIObj();
			break;
		case eDailyQuestType.TypePetTrain:
			openLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Cultivate_Train);
			if (GamePlayer.Instance.data.playerLevel < openLevel)
			{
				break;
			}
			this.CloseUI(GameUIType.NONE);
			GameUI_Con_Pet_Train.Ins.InstanceUIObj();
			break;
		case eDailyQuestType.TypeStone:
			openLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_Cultivate_GachaStone);
			if (GamePlayer.Instance.data.playerLevel < openLevel)
			{
				break;
			}
			this.CloseUI(GameUIType.NONE);
			// The stone screen's source is set before the screen is instantiated.
			GameUI_Con_Stone.Ins.SetData(StoneFromType.GachaStone, null, null);
			GameUI_Con_Stone.Ins.InstanceUIObj();
			break;
		case eDailyQuestType.TypeTower:
			openLevel = ClientLevelUpData.Instance.GetOpenLevel(GameUIType.Game_FuBen_Tower);
			if (GamePlayer.Instance.data.playerLevel < openLevel)
			{
				break;
			}
			this.CloseUI(GameUIType.NONE);
			GameUI_Con_Tower.Ins.InstanceUIObj();
			break;
		}
		// A case that passes its gate leaves the level at or above openLevel. So this message only
		// fires for a gated case that broke early.
		if (GamePlayer.Instance.data.playerLevel < openLevel)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + openLevel.ToString());
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
	}
}
