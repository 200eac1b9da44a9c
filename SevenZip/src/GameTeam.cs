/*
 * Keeps the client's view of six team slots, each a GameTeamCtrl holding one card, five equipment
 * slots and six stone slots. Request methods such as SetTeam, GameEquipSomeThing, TeamStone,
 * ReplaceStone, the auto-install methods and ChangeTeamPosition only send a message through
 * ServerTeam. The local slots change later, in the matching callback that InitCallback subscribes,
 * and most callbacks then raise their own public event. Init must run before InitGameData, because
 * Init creates the teams array that InitGameData fills from ServerTeam data. Cards, equipment and
 * stones record their slot in teamIndex, and stones also in posIndex, with -1 meaning unassigned;
 * the callbacks keep those fields in step with the slot lists.
 */
using System;
using System.Collections.Generic;

public class GameTeam : GameBase
{
	private GameTeam()
	{
	}

	/// <summary>
	/// Created on first access; the private constructor leaves this property as the only way to
	/// obtain the object.
	/// </summary>
	public static GameTeam Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameTeam();
			}
			return instance;
		}
	}

	public event GameTeam.GameChangeTeamPosOKCallBack gameChangeTeamPosOKCallBack;

	public event GameTeam.GameSetTeamOKCallBack gameSetTeamOKCallBack;

	public event GameTeam.GameSetTeamErrorCallBack gameSetTeamErrorCallBack;

	public event GameTeam.GameEquipSomeThingOKCallBack gameEquipSomeThingOKCallBack;

	public event GameTeam.GameAutoInstallEquipmentOKCallBack gameAutoInstallEquipmentOKCallBack;

	public event GameTeam.GameTeamStoneOKCallBack gameTeamStoneOKCallBack;

	public event GameTeam.GameChangeStoneCallBack gameChangeStoneCallBack;

	public event GameTeam.GameAutoInstallStoneOKCallBack gameAutoInstallStoneOKCallBack;

	public event GameTeam.GameChangeTeamPositionCallBack gameChangeTeamPositionCallBack;

	public override void Init()
	{
		base.Init();
		// Six slots, indexed 0 to 5; other methods here read teams[2] and teams[4] directly.
		teams = new GameTeamCtrl[6];
		InitCallback();
	}

	/// <summary>
	/// Expects ServerTeam.Instance.teams to hold no more than six entries, since each entry is
	/// written to this.teams at the same index.
	/// </summary>
	public override void InitGameData()
	{
		ServerTeamCtrl[] teams = ServerTeam.Instance.teams;
		for (int i = 0; i < teams.Length; i++)
		{
			ServerTeamCtrl serverTeamCtrl = teams[i];
			// Every slot gets empty equipment and stone lists before anything is attached, so
			// later code can index into them even when the slot has no card.
			this.teams[i] = new GameTeamCtrl();
			this.teams[i].InitEquipFree();
			this.teams[i].InitStoneFree();
			this.teams[i].index = i;
			// A null or empty cardId leaves the slot without a card, and its equipment and stones
			// are not loaded either.
			if (serverTeamCtrl.cardId != null && !serverTeamCtrl.cardId.Equals(string.Empty))
			{
				this.teams[i].card = GameCards.Instance.dic[serverTeamCtrl.cardId];
				// This must come before InitEquip, which tags each equipment item with
				// card.teamIndex.
				this.teams[i].card.teamIndex = i;
				this.teams[i].card.InitLuck();
				if (serverTeamCtrl.equipment != null)
				{
					this.teams[i].InitEquip(serverTeamCtrl.equipment);
				}
				if (serverTeamCtrl.stone != null)
				{
					this.teams[i].InitStone(serverTeamCtrl.stone);
				}
			}
		}
		// The slot flags are gathered first, and the team reminder is then shown only when some
		// open slot has no card.
		CheckTeamFree();
		if (beCardFree)
		{
			GameUI_MainManager.SetRemindState(RemindType.Team, RemindCtrlType.None, true);
		}
		else
		{
			GameUI_MainManager.SetRemindState(RemindType.Team, RemindCtrlType.None, false);
		}
		LoginCtrl.nowProgress = "初始化队伍...";
	}

	/// <summary>
	/// Scans the slots in order and returns the first one whose card has that cardId, or -1 if none
	/// does; GetGuiSiTongIndex works the same way with a different cardId.
	/// </summary>
	public int GetGuiSiIndex()
	{
		for (int i = 0; i < 6; i++)
		{
			if (teams[i] != null && teams[i].card != null && teams[i].card.cardId.Equals("pet10092_3"))
			{
				return i;
			}
		}
		return -1;
	}

	public int GetGuiSiTongIndex()
	{
		for (int i = 0; i < 6; i++)
		{
			if (teams[i] != null && teams[i].card != null && teams[i].card.cardId.Equals("pet10093_4"))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Subscribes only when firstLogin is set. Because += adds a further handler each time it runs,
	/// subscribing on every Init would make each server reply run its handler more than once.
	/// </summary>
	public void InitCallback()
	{
		if (!InitData.Instance.firstLogin)
		{
			return;
		}
		ServerTeam.Instance.serverSetTeamOKCallBack += new ServerTeam.ServerSetTeamOKCallBack(SetTeamOKCallBack);
		ServerTeam.Instance.serverTeamEquipOKCallBack += new ServerTeam.ServerTeamEquipOKCallBack(EquipSomeThingOKCallBack);
		ServerTeam.Instance.serverTeamStoneOKCallBack += new ServerTeam.ServerTeamStoneOKCallBack(TeamStoneOKCallBack);
		ServerTeam.Instance.serverReplaceStoneOKCallBack += new ServerTeam.ServerReplaceStoneOKCallBack(ReplaceStoneCallBack);
		ServerTeam.Instance.serverChangeTeamPostionCallBack += new ServerTeam.ServerChangeTeamPostionCallBack(ChangeTeamPositionCallBack);
		ServerTeam.Instance.serverAutoInstallEquipmentOKCallBack += new ServerTeam.ServerAutoInstallEquipmentOKCallBack(AutoInstallEquipmentCallBack);
		ServerTeam.Instance.serverAutoInstallStoneOKCallBack += new ServerTeam.ServerAutoInstallStoneOKCallBack(AutoInstallStoneCallBack);
		ServerPlayer.Instance.serverUpdatePlayerLevelCallBack += new ServerPlayer.ServerUpdatePlayerLevelCallBack(LevelUpCallBack);
	}

	/// <summary>
	/// Sends the id of the card already in the slot, or an empty string if the slot is empty, so
	/// the server knows what is being replaced. The slot itself changes only in SetTeamOKCallBack.
	/// </summary>
	public void SetTeam(int index, string cardId)
	{
		if (teams[index].card != null)
		{
			ServerTeam.Instance.ServerSetTeam(cardId, teams[index].card.id, index);
		}
		else
		{
			ServerTeam.Instance.ServerSetTeam(cardId, string.Empty, index);
		}
	}

	/// <summary>
	/// Detaches the old card by setting its teamIndex to -1, then installs and tags the new one. It
	/// then recomputes the reminder: the reminder is on if any slot is open at the current player
	/// level and still has no card.
	/// </summary>
	public void SetTeamOKCallBack(int index, string id, string preId)
	{
		GameTeamCtrl gameTeamCtrl = teams[index];
		if (gameTeamCtrl.card != null)
		{
			gameTeamCtrl.card.teamIndex = -1;
		}
		gameTeamCtrl.card = GameCards.Instance.dic[id];
		gameTeamCtrl.card.teamIndex = index;
		gameTeamCtrl.card.InitLuck();
		bool remind = false;
		foreach (GameTeamCtrl t in teams)
		{
			if (ClientBaseConfig.Instance.data.BeTeamOpen(t.index, GamePlayer.Instance.data.playerLevel) && t.card == null)
			{
				remind = true;
			}
		}
		GameUI_MainManager.SetRemindState(RemindType.Team, RemindCtrlType.None, remind);
		if (gameSetTeamOKCallBack != null)
		{
			gameSetTeamOKCallBack(index, id);
		}
		GameUI_Ctrl_PlayerInfo.Ins.CheckFight();
	}

	public void SetTeamErrorCallBack(GameErrorType error)
	{
		if (gameSetTeamErrorCallBack != null)
		{
			gameSetTeamErrorCallBack(error);
		}
	}

	/// <summary>
	/// Each card's fight data is rebuilt before it is read, so the total reflects current stats.
	/// Empty slots add nothing; for example, cards worth 100 and 250 give 350.
	/// </summary>
	public int GetTotalAttackVal()
	{
		int total = 0;
		foreach (GameTeamCtrl t in teams)
		{
			if (t.card != null && t.card.id != null)
			{
				t.card.InitFightData();
				total += t.card.CardAllFightPoint;
			}
		}
		return total;
	}

	/// <summary>
	/// Returns one entry per slot in slot order, with null for an empty slot, so list[i]
	/// corresponds to teams[i].
	/// </summary>
	public List<GameCardCtrl> GetTeamCards()
	{
		List<GameCardCtrl> list = new List<GameCardCtrl>();
		foreach (GameTeamCtrl t in teams)
		{
			if (t.card != null)
			{
				list.Add(GameCards.Instance.dic[t.card.id]);
			}
			else
			{
				list.Add(null);
			}
		}
		return list;
	}

	/// <summary>
	/// Sends the item's current team, which is -1 if it is unequipped, together with the id of the
	/// item now in the target slot, so the server can move or swap. A position of 0 or an empty
	/// target slot sends an empty string instead.
	/// </summary>
	public void GameEquipSomeThing(int teamIndex, string equipmentId)
	{
		// Equipment position is 1-based, and 0 has no slot of its own. preTeamIndex is the team the item
		// is on now, or -1.
		int position = (int)GameEquipment.Instance.dic[equipmentId].position;
		int preTeamIndex = GameEquipment.Instance.dic[equipmentId].teamIndex;
		if (position > 0 && teams[teamIndex].equipments[position - 1] != null)
		{
			ServerTeam.Instance.ServerEquipSomething(preTeamIndex, teamIndex, equipmentId, teams[teamIndex].equipments[position - 1].id);
		}
		else
		{
			ServerTeam.Instance.ServerEquipSomething(preTeamIndex, teamIndex, equipmentId, string.Empty);
		}
	}

	public void EquipSomeThingOKCallBack(int preTeamIndex, int nowTeamIndex, string equipId)
	{
		int position = (int)GameEquipment.Instance.dic[equipId].position;
		// Position 0 is stored in the first slot, so position - 1 is never negative. For example,
		// position 3 maps to equipments[2].
		if (position == 0)
		{
			position = 1;
		}
		// The item's old slot is cleared first. If it is moving within the same team, it is placed
		// again below.
		if (preTeamIndex != -1)
		{
			teams[preTeamIndex].equipments[position - 1] = null;
		}
		// Whatever was in the target slot is marked as unassigned before it is overwritten.
		if (teams[nowTeamIndex].equipments[position - 1] != null)
		{
			teams[nowTeamIndex].equipments[position - 1].teamIndex = -1;
		}
		teams[nowTeamIndex].equipments[position - 1] = GameEquipment.Instance.dic[equipId];
		GameEquipment.Instance.dic[equipId].teamIndex = nowTeamIndex;
		if (gameEquipSomeThingOKCallBack != null)
		{
			gameEquipSomeThingOKCallBack();
		}
	}

	/// <summary>
	/// For each empty slot i, asks GameEquipment for a candidate of position type i + 1 and encodes
	/// the result as id_position. For example, empty slot index 2 holding candidate "a" gives
	/// "a_3". Nothing is sent and false is returned when no slot gets a candidate.
	/// </summary>
	public bool AutoInstallEquipment(int teamId)
	{
		List<GameEquipmentCtrl> teamEquips = teams[teamId].equipments;
		List<string> list = new List<string>();
		for (int i = 0; i < teamEquips.Count; i++)
		{
			if (teamEquips[i] == null)
			{
				GameEquipmentCtrl autoInstallEquipment = GameEquipment.Instance.GetAutoInstallEquipment((EquipmentPositionType)(i + 1));
				if (autoInstallEquipment != null)
				{
					string item = autoInstallEquipment.id + "_" + (i + 1).ToString();
					list.Add(item);
				}
			}
		}
		if (list.Count == 0)
		{
			return false;
		}
		// The team is sent 1-based; AutoInstallEquipmentCallBack subtracts 1 to get back the array
		// index.
		ServerTeam.Instance.ServerAutoInstallEquipment(teamId + 1, list);
		return true;
	}

	/// <summary>
	/// teamIndex arrives 1-based, matching the teamId + 1 sent by AutoInstallEquipment.
	/// </summary>
	public void AutoInstallEquipmentCallBack(int teamIndex, List<string> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			string entry = list[i];
			string[] parts = entry.Split(new char[]
			{
				'_'
			});
			// Only parts[1] is read as the position, so ids must not contain '_'. For example,
			// "<id>_2" goes to equipments[1].
			int slotIndex = int.Parse(parts[1]) - 1;
			teams[teamIndex - 1].equipments[slotIndex] = GameEquipment.Instance.dic[parts[0]];
			teams[teamIndex - 1].equipments[slotIndex].teamIndex = teamIndex - 1;
		}
		if (gameAutoInstallEquipmentOKCallBack != null)
		{
			gameAutoInstallEquipmentOKCallBack();
		}
	}

	/// <summary>
	/// Only sends the request; the slot is filled in TeamStoneOKCallBack.
	/// </summary>
	public void TeamStone(int teamIndex, int index, string nowStoneId)
	{
		ServerTeam.Instance.ServerTeamStone(teamIndex, index, nowStoneId);
	}

	/// <summary>
	/// Reads the stone's current team and position from its own fields and clears that slot when
	/// the stone is assigned, so a stone never appears in two slots. It then retags the stone and
	/// places it.
	/// </summary>
	private void TeamStoneOKCallBack(int nowTeamIndex, int nowIndex, string stoneId)
	{
		int teamIndex = GameStone.Instance.allStonesDic[stoneId].teamIndex;
		int posIndex = GameStone.Instance.allStonesDic[stoneId].posIndex;
		if (teamIndex != -1)
		{
			teams[teamIndex].stones[posIndex] = null;
		}
		GameStone.Instance.allStonesDic[stoneId].teamIndex = nowTeamIndex;
		GameStone.Instance.allStonesDic[stoneId].posIndex = nowIndex;
		teams[nowTeamIndex].stones[nowIndex] = GameStone.Instance.allStonesDic[stoneId];
		if (gameTeamStoneOKCallBack != null)
		{
			gameTeamStoneOKCallBack();
		}
	}

	public void ReplaceStone(string preId, string nowId)
	{
		ServerTeam.Instance.ServerReplaceStone(preId, nowId);
	}

	/// <summary>
	/// nowId takes over the slot that preId holds. For example, if pre sits at team 1 position 2
	/// and now sits at team 3 position 0, then teams[3].stones[0] is cleared, now becomes (1,2) and
	/// pre becomes (-1,-1). preId must be assigned to a team, because its teamIndex indexes teams
	/// directly.
	/// </summary>
	private void ReplaceStoneCallBack(string preId, string nowId)
	{
		int teamIndex = GameStone.Instance.allStonesDic[nowId].teamIndex;
		int posIndex = GameStone.Instance.allStonesDic[nowId].posIndex;
		if (teamIndex != -1)
		{
			teams[teamIndex].stones[posIndex] = null;
		}
		int preTeamIndex = GameStone.Instance.allStonesDic[preId].teamIndex;
		int prePosIndex = GameStone.Instance.allStonesDic[preId].posIndex;
		GameStone.Instance.allStonesDic[nowId].teamIndex = preTeamIndex;
		GameStone.Instance.allStonesDic[nowId].posIndex = prePosIndex;
		teams[preTeamIndex].stones[prePosIndex] = GameStone.Instance.allStonesDic[nowId];
		GameStone.Instance.allStonesDic[preId].teamIndex = -1;
		GameStone.Instance.allStonesDic[preId].posIndex = -1;
		if (gameTeamStoneOKCallBack != null)
		{
			gameTeamStoneOKCallBack();
		}
	}

	/// <summary>
	/// Unlike AutoInstallEquipment, the team index is sent unchanged, and AutoInstallStoneCallBack
	/// uses it directly.
	/// </summary>
	public bool AutoInstallStone(int teamId)
	{
		List<string> recommandStones = GameStone.Instance.GetRecommandStones(teamId);
		if (recommandStones == null || recommandStones.Count == 0)
		{
			return false;
		}
		ServerTeam.Instance.ServerAutoInstallStone(teamId, recommandStones);
		return true;
	}

	public void AutoInstallStoneCallBack(int teamIndex, List<string> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			string entry = list[i];
			string[] parts = entry.Split(new char[]
			{
				'_'
			});
			// Each entry is id_position with a 1-based position; for example, "s_2" sets posIndex
			// 1.
			int posIndex = int.Parse(parts[1]) - 1;
			teams[teamIndex].stones[posIndex] = GameStone.Instance.allStonesDic[parts[0]];
			teams[teamIndex].stones[posIndex].teamIndex = teamIndex;
			teams[teamIndex].stones[posIndex].posIndex = posIndex;
		}
		if (gameAutoInstallStoneOKCallBack != null)
		{
			gameAutoInstallStoneOKCallBack();
		}
	}

	public void ChangeTeamPosition(int index1, int index2)
	{
		ServerTeam.Instance.ServerChangeTeamPostion(index1, index2);
	}

	/// <summary>
	/// Both slots must hold a card, because both cards are retagged without a null check. Every
	/// equipment item and stone of one slot is tagged with the other index, and the two
	/// GameTeamCtrl objects are then swapped, so items travel with their slot.
	/// </summary>
	private void ChangeTeamPositionCallBack(int index1, int index2)
	{
		GameCardCtrl firstCard = teams[index1].card;
		GameCardCtrl secondCard = teams[index2].card;
		firstCard.teamIndex = index2;
		secondCard.teamIndex = index1;
		if (teams[index1].equipments != null)
		{
			foreach (GameEquipmentCtrl gameEquipmentCtrl in teams[index1].equipments)
			{
				if (gameEquipmentCtrl != null)
				{
					gameEquipmentCtrl.teamIndex = index2;
				}
			}
		}
		if (teams[index1].stones != null)
		{
			foreach (GameStoneCtrl gameStoneCtrl in teams[index1].stones)
			{
				if (gameStoneCtrl != null)
				{
					gameStoneCtrl.teamIndex = index2;
				}
			}
		}
		if (teams[index2].equipments != null)
		{
			foreach (GameEquipmentCtrl gameEquipmentCtrl in teams[index2].equipments)
			{
				if (gameEquipmentCtrl != null)
				{
					gameEquipmentCtrl.teamIndex = index1;
				}
			}
		}
		if (teams[index2].stones != null)
		{
			foreach (GameStoneCtrl gameStoneCtrl in teams[index2].stones)
			{
				if (gameStoneCtrl != null)
				{
					gameStoneCtrl.teamIndex = index1;
				}
			}
		}
		GameTeamCtrl gameTeamCtrl = teams[index1];
		teams[index1] = teams[index2];
		teams[index2] = gameTeamCtrl;
		if (gameChangeTeamPositionCallBack != null)
		{
			gameChangeTeamPositionCallBack(index1, index2);
		}
	}

	/// <summary>
	/// Always uses slot 4. The pet's cardId is saved to PlayerPrefs immediately, without waiting
	/// for the server to confirm the change.
	/// </summary>
	public void FirstInstallPet(string petId)
	{
		SetTeam(4, petId);
		UnityEngine.PlayerPrefs.SetString("ChoosePet", GameCards.Instance.dic[petId].cardId);
	}

	/// <summary>
	/// True only when slot 4 has a card and at least one of its equipment slots is filled.
	/// </summary>
	public bool BeFirstPetInstallEquipment()
	{
		if (teams[4].card != null)
		{
			foreach (GameEquipmentCtrl gameEquipmentCtrl in teams[4].equipments)
			{
				if (gameEquipmentCtrl != null)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// This only turns the team reminder on. It checks the level stored in GamePlayer, and it is
	/// SetTeamOKCallBack that can turn the reminder off again.
	/// </summary>
	private void LevelUpCallBack(int level)
	{
		foreach (GameTeamCtrl t in teams)
		{
			if (ClientBaseConfig.Instance.data.BeTeamOpen(t.index, GamePlayer.Instance.data.playerLevel) && t.card == null)
			{
				GameUI_MainManager.SetRemindState(RemindType.Team, RemindCtrlType.None, true);
			}
		}
	}

	/// <summary>
	/// ORs each slot's flag into the matching field. A field that is already true is not read again
	/// or reset here.
	/// </summary>
	public void CheckTeamFree()
	{
		for (int i = 0; i < teams.Length; i++)
		{
			if (!beCardFree)
			{
				beCardFree = teams[i].beCardFree;
			}
			if (!beEquipFree)
			{
				beEquipFree = teams[i].beEquipmentFree;
			}
			if (!beStoneFree)
			{
				beStoneFree = teams[i].beStoneFree;
			}
		}
	}

	public void SetFollowPet(string id)
	{
		UnityEngine.PlayerPrefs.SetString(GameTools.followKey, id);
	}

	/// <summary>
	/// Returns the saved follow id if that card is still on a team. Otherwise it falls back to the
	/// card in slot 4 and then the one in slot 2, saving whichever it picks. It returns null when
	/// neither slot has a card.
	/// </summary>
	public string GetFollowPet()
	{
		GameTeamCtrl[] allTeams = Instance.teams;
		if (UnityEngine.PlayerPrefs.HasKey(GameTools.followKey))
		{
			string followId = UnityEngine.PlayerPrefs.GetString(GameTools.followKey);
			foreach (GameTeamCtrl t in allTeams)
			{
				if (t != null && t.card != null && t.card.id.Equals(followId))
				{
					return followId;
				}
			}
		}
		if (allTeams[4].card != null)
		{
			SetFollowPet(allTeams[4].card.id);
			return allTeams[4].card.id;
		}
		if (allTeams[2].card != null)
		{
			SetFollowPet(allTeams[2].card.id);
			return allTeams[2].card.id;
		}
		return null;
	}

	private static GameTeam instance;

	/// <summary>
	/// Indexed by slot; an entry is null until InitGameData creates it.
	/// </summary>
	public GameTeamCtrl[] teams;

	/// <summary>
	/// Set by CheckTeamFree; true if any slot is open but has no card.
	/// </summary>
	public bool beCardFree;

	public bool beEquipFree;

	public bool beStoneFree;

	public delegate void GameChangeTeamPosOKCallBack();

	public delegate void GameSetTeamOKCallBack(int index, string id);

	public delegate void GameSetTeamErrorCallBack(GameErrorType error);

	public delegate void GameEquipSomeThingOKCallBack();

	public delegate void GameAutoInstallEquipmentOKCallBack();

	public delegate void GameTeamStoneOKCallBack();

	public delegate void GameChangeStoneCallBack();

	public delegate void GameAutoInstallStoneOKCallBack();

	public delegate void GameChangeTeamPositionCallBack(int index1, int index2);
}
