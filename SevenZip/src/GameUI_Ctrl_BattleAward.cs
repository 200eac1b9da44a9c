/*
 * Shows a battle's reward panel, either the clearance reward or the full-star reward, chosen by
 * type. Init shows exactly one of three buttons, based on isCanGet and the server's clearance or
 * full-star list. On its first call it also fills the icon slots from the battle's drop entry. For
 * Clear it also scales the root in. DisplayAwardUIRoot and HideAwardUIRoot play the scale tween
 * and, through Invoke after the tween's duration, either re-enable the collider and notify
 * GameUI_CallBack or deactivate the root. GetBattleAward passes the claim to GameUI_GameBattle.
 */
using UnityEngine;

public class GameUI_Ctrl_BattleAward : MonoBehaviour
{
	public enum AwardUIType
	{
		Clear,
		FullStar
	}

	public TweenScale ts_Root;

	public GameObject bt_CanGet;

	public GameObject bt_CannotGet;

	public GameObject bt_IsGet;

	public UILabel maxStar;

	/// <summary>
	/// tx_Icon, tx_PetQuality, iconCtrl and label_DropCount are parallel per-slot arrays. Loops run
	/// to tx_Icon.Length, so the others need at least that many entries.
	/// </summary>
	public UITexture[] tx_Icon;

	public UITexture[] tx_PetQuality;

	public UILabel[] label_DropCount;

	public GameUI_Ctrl_Icon[] iconCtrl;

	public AwardUIType type;

	/// <summary>
	/// Set on the first Init, so drops load once and later calls only refresh the buttons.
	/// </summary>
	public bool isInit;

	private void OnDestroy()
	{
		for (int i = 0; i < tx_Icon.Length; i++)
		{
			tx_Icon[i] = null;
			tx_PetQuality[i] = null;
			iconCtrl[i] = null;
		}
	}

	/// <summary>
	/// Switches from can-get to already-got and leaves bt_CannotGet untouched.
	/// </summary>
	public void SetGet()
	{
		bt_CanGet.SetActive(false);
		bt_IsGet.SetActive(true);
	}

	public void Init(string battleId, bool isCanGet)
	{
		if (type == AwardUIType.Clear)
		{
			ts_Root.gameObject.SetActive(true);
			DisplayAwardUIRoot();
		}
		// All three are hidden first so the branches below turn on exactly one.
		bt_CanGet.SetActive(false);
		bt_CannotGet.SetActive(false);
		bt_IsGet.SetActive(false);
		// isCanGet wins. Otherwise, a battle on the matching server list counts as already
		// claimed.
		if (isCanGet)
		{
			bt_CanGet.SetActive(true);
		}
		else if (type == AwardUIType.Clear)
		{
			if (ServerBattle.Instance.ServerJudgeBattleInClearanceList(battleId))
			{
				bt_IsGet.SetActive(true);
			}
			else
			{
				bt_CannotGet.SetActive(true);
			}
		}
		else if (ServerBattle.Instance.ServerJudgeBattleInFullStarList(battleId))
		{
			bt_IsGet.SetActive(true);
		}
		else
		{
			bt_CannotGet.SetActive(true);
		}
		if (!isInit)
		{
			isInit = true;
			InitDrop(battleId);
		}
	}

	private void InitDrop(string battleId)
	{
		string dropId;
		if (type == AwardUIType.Clear)
		{
			// Clear reads rewardStage and FullStar reads reward.
			dropId = ClientBattleData.Instance.GetClientBattleCtrl(battleId).rewardStage;
		}
		else
		{
			dropId = ClientBattleData.Instance.GetClientBattleCtrl(battleId).reward;
		}
		// On an empty id the slots are left as they were, and isInit is already true.
		if (dropId.Equals(string.Empty))
		{
			Debug.LogError("battle drop error!!!!!");
			return;
		}
		// Restores each slot's defaults: frame hidden, scale 110, at origin. The skill case
		// changes these values.
		for (int i = 0; i < tx_Icon.Length; i++)
		{
			tx_PetQuality[i].gameObject.SetActive(false);
			tx_PetQuality[i].transform.localScale = new Vector3(110f, 110f, 1f);
			tx_PetQuality[i].transform.localPosition = Vector3.zero;
			iconCtrl[i].gameObject.SetActive(false);
		}
		// slotIndex counts filled slots only. Trp and any unlisted type skip without using a slot, so
		// the icons stay packed. The reward must fit in tx_Icon and label_DropCount.
		ClientDropCtrl[] itemsInDrop = ClientDropData.Instance.dic[dropId];
		int slotIndex = 0;
		maxStar.text = GameBattles.Instance.GetBattleMaxStar(battleId).ToString();
		foreach (ClientDropCtrl clientDropCtrl in itemsInDrop)
		{
			label_DropCount[slotIndex].text = "X" + clientDropCtrl.count;
			iconCtrl[slotIndex].gameObject.SetActive(true);
			// The type is stored as text holding the DropType number, and int.Parse throws on
			// anything else.
			switch ((DropType)int.Parse(clientDropCtrl.type))
			{
			case DropType.CARD:
			case DropType.CardChip:
				tx_Icon[slotIndex].mainTexture = ClientDropData.Instance.GetDropIcon(clientDropCtrl.id, DropType.CARD);
				tx_PetQuality[slotIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + ClientCardData.Instance.dic[clientDropCtrl.id].quality);
				tx_PetQuality[slotIndex].gameObject.SetActive(true);
				iconCtrl[slotIndex].Init(clientDropCtrl.id, DropType.CARD);
				slotIndex++;
				continue;
			case DropType.EQUIP:
			case DropType.EquipmentChip:
				tx_Icon[slotIndex].mainTexture = ClientDropData.Instance.GetDropIcon(clientDropCtrl.id, DropType.EQUIP);
				iconCtrl[slotIndex].Init(clientDropCtrl.id, DropType.EQUIP);
				slotIndex++;
				continue;
			case DropType.SKILL:
			case DropType.SkillChip:
				tx_Icon[slotIndex].mainTexture = ClientDropData.Instance.GetDropIcon(clientDropCtrl.id, DropType.SKILL);
				// Skill frames use "Q_" plus quality, while cards use "Q_Lv". Skill frames are
				// also drawn larger at 140 and at z -2.
				tx_PetQuality[slotIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_" + ClientSkillData.Instance.GetClientSkillCtrl(clientDropCtrl.id).quality);
				tx_PetQuality[slotIndex].gameObject.SetActive(true);
				tx_PetQuality[slotIndex].transform.localScale = new Vector3(140f, 140f, 1f);
				tx_PetQuality[slotIndex].transform.localPosition = new Vector3(0f, 0f, -2f);
				iconCtrl[slotIndex].Init(clientDropCtrl.id, DropType.SKILL);
				slotIndex++;
				continue;
			case DropType.ITEM:
				tx_Icon[slotIndex].mainTexture = ClientDropData.Instance.GetDropIcon(clientDropCtrl.id, DropType.ITEM);
				tx_PetQuality[slotIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
				tx_PetQuality[slotIndex].gameObject.SetActive(true);
				iconCtrl[slotIndex].Init(clientDropCtrl.id, DropType.ITEM);
				slotIndex++;
				continue;
			case DropType.EXP:
				tx_Icon[slotIndex].mainTexture = ClientDropData.Instance.GetDropIcon(clientDropCtrl.id, DropType.EXP);
				// EXP, GEM and GOLD call CloseCollider instead of Init.
				iconCtrl[slotIndex].CloseCollider();
				slotIndex++;
				continue;
			case DropType.GEM:
				tx_Icon[slotIndex].mainTexture = ClientDropData.Instance.GetDropIcon(clientDropCtrl.id, DropType.GEM);
				tx_PetQuality[slotIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
				tx_PetQuality[slotIndex].gameObject.SetActive(true);
				iconCtrl[slotIndex].CloseCollider();
				slotIndex++;
				continue;
			case DropType.GOLD:
				tx_Icon[slotIndex].mainTexture = ClientDropData.Instance.GetDropIcon(clientDropCtrl.id, DropType.GOLD);
				tx_PetQuality[slotIndex].mainTexture = HxSingleton<HxIO>.Ins.LoadItem("bg");
				tx_PetQuality[slotIndex].gameObject.SetActive(true);
				iconCtrl[slotIndex].CloseCollider();
				slotIndex++;
				continue;
			case DropType.Trp:
				continue;
			}
		}
	}

	public void HideAwardUIRoot()
	{
		// Shrinks from 1 to 0.1, then CloseRoot hides the root once the tween's duration has
		// passed.
		ts_Root.to = new Vector3(0.1f, 0.1f, 0.1f);
		ts_Root.from = Vector3.one;
		ts_Root.Reset();
		ts_Root.Play(true);
		Invoke("CloseRoot", ts_Root.duration);
	}

	private void CloseRoot()
	{
		ts_Root.gameObject.SetActive(false);
	}

	public void DisplayAwardUIRoot()
	{
		ts_Root.from = new Vector3(0.1f, 0.1f, 0.1f);
		ts_Root.to = Vector3.one;
		ts_Root.Reset();
		ts_Root.Play(true);
		ts_Root.gameObject.SetActive(true);
		// The collider stays off during the scale-in. OpenCollider turns it back on after the
		// duration and then calls openBattleAwardUI.
		ts_Root.gameObject.collider.enabled = false;
		Invoke("OpenCollider", ts_Root.duration);
	}

	private void OpenCollider()
	{
		ts_Root.gameObject.collider.enabled = true;
		GameUI_CallBack.Instance.openBattleAwardUI();
	}

	public void GetBattleAward()
	{
		// Only the clearance panel hides itself before requesting the reward.
		if (type == AwardUIType.Clear)
		{
			HideAwardUIRoot();
			GameUI_GameBattle.Ins.GetBattleClearAward();
		}
		else
		{
			GameUI_GameBattle.Ins.GetBattleFullStarAward();
		}
	}
}
