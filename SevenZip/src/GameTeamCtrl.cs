/*
 * Represents one team slot: its index, a card, a five-entry equipment list and a six-entry stone
 * list. The free flags are computed on each read from ClientBaseConfig open levels and the
 * player's current level. An empty open slot counts only as card-free, never as equipment-free or
 * stone-free. InitEquipFree and InitStoneFree must run before InitEquip and InitStone, which write
 * into those lists by position.
 */
using System.Collections.Generic;

public class GameTeamCtrl
{
	public bool beCardFree
	{
		get
		{
			// True when the slot is open at the player's level and holds no card.
			return ClientBaseConfig.Instance.data.BeTeamOpen(index, GamePlayer.Instance.data.playerLevel) && card == null;
		}
	}

	public bool beEquipmentFree
	{
		get
		{
			if (beCardFree)
			{
				return false;
			}
			foreach (GameEquipmentCtrl gameEquipmentCtrl in equipments)
			{
				if (gameEquipmentCtrl == null)
				{
					return true;
				}
			}
			return false;
		}
	}

	public bool beStoneFree
	{
		get
		{
			if (beCardFree)
			{
				return false;
			}
			// Only stone positions 0 to 2 are checked, each against its own open level, even
			// though the list has six entries.
			for (int i = 0; i < 3; i++)
			{
				if (ClientBaseConfig.Instance.data.BeTeamStoneOpen(i, GamePlayer.Instance.data.playerLevel) && stones[i] == null)
				{
					return true;
				}
			}
			return false;
		}
	}

	public bool open
	{
		get
		{
			return ClientBaseConfig.Instance.data.team_member_open_level[index] <= GamePlayer.Instance.data.playerLevel;
		}
	}

	public int Attack
	{
		get
		{
			int result = 0;
			// Uses card.data.ma for type M and card.data.pa for type P, and returns 0 for any
			// other type. A card must be set.
			switch (card.attackType)
			{
			case eCardAttackType.M:
				result = card.data.ma;
				break;
			case eCardAttackType.P:
				result = card.data.pa;
				break;
			}
			return result;
		}
	}

	public int Def
	{
		get
		{
			return 1;
		}
	}

	public int Hp
	{
		get
		{
			return 1;
		}
	}

	public string Name
	{
		get
		{
			return card.data.name;
		}
	}

	public string ModName
	{
		get
		{
			return card.data.model;
		}
	}

	/// <summary>
	/// Reads the first five entries of ctrls, so the array needs at least five. Each item is tagged
	/// with card.teamIndex, so the card must be assigned first.
	/// </summary>
	public void InitEquip(ServerEquipmentCtrl[] ctrls)
	{
		for (int i = 0; i < 5; i++)
		{
			ServerEquipmentCtrl serverEquipmentCtrl = ctrls[i];
			if (serverEquipmentCtrl != null && serverEquipmentCtrl.id != null)
			{
				equipments[i] = GameEquipment.Instance.dic[serverEquipmentCtrl.id];
				GameEquipment.Instance.dic[serverEquipmentCtrl.id].teamIndex = card.teamIndex;
			}
		}
	}

	/// <summary>
	/// Builds new controllers from the server data instead of looking items up in
	/// GameEquipment.dic; InitStoneForOtherPlayer does the same for stones.
	/// </summary>
	public void InitEquipForOtherPlayer(ServerEquipmentCtrl[] ctrls)
	{
		for (int i = 0; i < 5; i++)
		{
			ServerEquipmentCtrl serverEquipmentCtrl = ctrls[i];
			if (serverEquipmentCtrl != null && serverEquipmentCtrl.id != null)
			{
				GameEquipmentCtrl gameEquipmentCtrl = new GameEquipmentCtrl();
				gameEquipmentCtrl.InitData(serverEquipmentCtrl);
				equipments[i] = gameEquipmentCtrl;
			}
		}
	}

	public void InitStone(ServerStoneCtrl[] serverStones)
	{
		for (int i = 0; i < 6; i++)
		{
			ServerStoneCtrl serverStoneCtrl = serverStones[i];
			if (serverStoneCtrl != null && serverStoneCtrl.id != null)
			{
				stones[i] = GameStone.Instance.allStonesDic[serverStoneCtrl.id];
				// The server's teamIndex is 1-based and is stored 0-based; posIndex is the array
				// position.
				GameStone.Instance.allStonesDic[serverStoneCtrl.id].teamIndex = serverStoneCtrl.teamIndex - 1;
				GameStone.Instance.allStonesDic[serverStoneCtrl.id].posIndex = i;
			}
		}
	}

	public void InitStoneForOtherPlayer(ServerStoneCtrl[] serverStones)
	{
		for (int i = 0; i < 6; i++)
		{
			ServerStoneCtrl serverStoneCtrl = serverStones[i];
			if (serverStoneCtrl != null && serverStoneCtrl.id != null)
			{
				GameStoneCtrl gameStoneCtrl = new GameStoneCtrl();
				gameStoneCtrl.Init(serverStoneCtrl);
				stones[i] = gameStoneCtrl;
			}
		}
	}

	public void InitEquipFree()
	{
		// Five nulls, so slots 0 to 4 can be indexed at once and null means empty.
		equipments = new List<GameEquipmentCtrl>();
		for (int i = 0; i < 5; i++)
		{
			equipments.Add(null);
		}
	}

	public void InitStoneFree()
	{
		stones = new List<GameStoneCtrl>();
		for (int i = 0; i < 6; i++)
		{
			stones.Add(null);
		}
	}

	public int index;

	public GameCardCtrl card;

	public GameCardCtrl finalCard;

	public List<GameEquipmentCtrl> equipments;

	public List<GameStoneCtrl> stones;
}
