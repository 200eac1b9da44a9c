/*
 * Keeps the almanac state: one GameAlmanacCtrl per client entry grouped by type, a set of ids
 * marked gained, a set of ids already awarded, and summed attribute bonuses. Init builds empty
 * containers and hooks the server callbacks, and InitGameData must follow it to fill the sets from
 * the server almanac record and build controllers from client data. New gains arrive through
 * GetNewAlmanac or CheckDropAlmanac, and requests go out through Award. AwardCallBack records each
 * result and either forwards drops or adds an attribute bonus. Subscribers hear of changes through
 * the two events.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameAlmanac : GameBase
{
	public delegate void GameAwardAlmanacCallBack(string id);

	public delegate void GameNewAlmanacCallBack();

	/// <summary>
	/// Created on the first read of Instance; the constructor is private, so no other instance is
	/// made.
	/// </summary>
	private static GameAlmanac instance;

	/// <summary>
	/// Keyed by type, then by client almanac id; only the CARD, SKILL and EQUIPMENT buckets exist,
	/// so a lookup under any other type throws.
	/// </summary>
	private Dictionary<AlmanacType, Dictionary<string, GameAlmanacCtrl>> datas;

	/// <summary>
	/// Almanac ids per type, in the order the client data is enumerated.
	/// </summary>
	public Dictionary<AlmanacType, List<string>> allIds;

	public GameAlmanacAddAttribute attribute;

	/// <summary>
	/// Ids already awarded, seeded from illustrationIds and added to by AwardCallBack.
	/// </summary>
	public Dictionary<string, bool> dic_GetCombinTotal;

	/// <summary>
	/// Ids marked gained, seeded from combinIds, added to by GetNewAlmanac and CheckDropAlmanac,
	/// and read by JudgeInGainTotal.
	/// </summary>
	public Dictionary<string, bool> dic_GainTotal;

	/// <summary>
	/// Bonus totals keyed by the integer value of an AttributeAddType.
	/// </summary>
	public Dictionary<int, int> dic_AddAttributev;

	public event GameNewAlmanacCallBack gameNewAlmanacCallBack;

	public event GameAwardAlmanacCallBack gameAwardAlmanacCallBack;

	private GameAlmanac()
	{
	}

	public static GameAlmanac Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameAlmanac();
			}
			return instance;
		}
	}

	public override void Init()
	{
		base.Init();
		// Each call replaces every container, so data filled by an earlier InitGameData is
		// dropped.
		datas = new Dictionary<AlmanacType, Dictionary<string, GameAlmanacCtrl>>();
		datas.Add(AlmanacType.CARD, new Dictionary<string, GameAlmanacCtrl>());
		datas.Add(AlmanacType.SKILL, new Dictionary<string, GameAlmanacCtrl>());
		datas.Add(AlmanacType.EQUIPMENT, new Dictionary<string, GameAlmanacCtrl>());
		allIds = new Dictionary<AlmanacType, List<string>>();
		allIds.Add(AlmanacType.CARD, new List<string>());
		allIds.Add(AlmanacType.EQUIPMENT, new List<string>());
		allIds.Add(AlmanacType.SKILL, new List<string>());
		InitCallBack();
		attribute = new GameAlmanacAddAttribute();
		dic_GetCombinTotal = new Dictionary<string, bool>();
		dic_GainTotal = new Dictionary<string, bool>();
		dic_AddAttributev = new Dictionary<int, int>();
	}

	/// <summary>
	/// Requires Init first; Add throws ArgumentException on a duplicate id, so running this twice
	/// without Init in between fails.
	/// </summary>
	public override void InitGameData()
	{
		string[] combinIds = ServerAlmanac.Instance.almanac.combinIds;
		int count = combinIds.Length;
		for (int i = 0; i < count; i++)
		{
			dic_GainTotal.Add(combinIds[i], true);
		}
		string[] illustrationIds = ServerAlmanac.Instance.almanac.illustrationIds;
		count = illustrationIds.Length;
		for (int j = 0; j < count; j++)
		{
			dic_GetCombinTotal.Add(illustrationIds[j], true);
		}
		foreach (string key in ServerAlmanac.Instance.almanac.values.Keys)
		{
			// Server keys must be numeric strings; int.Parse throws FormatException on any other
			// key.
			dic_AddAttributev.Add(int.Parse(key), ServerAlmanac.Instance.almanac.values[key]);
		}
		foreach (string key in ClientAlmanacData.Instance.dic.Keys)
		{
			GameAlmanacCtrl gameAlmanacCtrl = new GameAlmanacCtrl();
			gameAlmanacCtrl.Init(key, ClientAlmanacData.Instance.dic[key]);
			// The controller's type comes from its combination lists in GameAlmanacCtrl.Init, and
			// its almanacId equals key, so both maps get the same id.
			datas[gameAlmanacCtrl.type].Add(key, gameAlmanacCtrl);
			allIds[gameAlmanacCtrl.type].Add(gameAlmanacCtrl.almanacId);
		}
	}

	public void InitCallBack()
	{
		// Handlers are attached only on first login; ClearData removes them regardless, and
		// removing a handler that was never attached does nothing.
		if (InitData.Instance.firstLogin)
		{
			ServerAlmanac.Instance.serverAwardOKCallBack += AwardCallBack;
			GameHeart.ins.almanacNotifyCallBack += GetNewAlmanac;
		}
	}

	public override void ClearData()
	{
		ServerAlmanac.Instance.serverAwardOKCallBack -= AwardCallBack;
		GameHeart.ins.almanacNotifyCallBack -= GetNewAlmanac;
	}

	public GameAlmanacCtrl GetAlmanacCtrlById(AlmanacType type, string id)
	{
		// A null id gives null; an id absent from that type's bucket throws KeyNotFoundException.
		if (id == null)
		{
			return null;
		}
		return datas[type][id];
	}

	/// <summary>
	/// Ids already present are skipped, and the event fires even when nothing new was added.
	/// </summary>
	public void GetNewAlmanac(List<string> list)
	{
		foreach (string item in list)
		{
			if (!dic_GainTotal.ContainsKey(item))
			{
				dic_GainTotal.Add(item, true);
			}
		}
		if (this.gameNewAlmanacCallBack != null)
		{
			this.gameNewAlmanacCallBack();
		}
	}

	public void CheckDropAlmanac(string dropId)
	{
		if (!dic_GainTotal.ContainsKey(dropId))
		{
			dic_GainTotal.Add(dropId, true);
		}
	}

	public void Award(string id)
	{
		ServerAlmanac.Instance.Award(id);
	}

	public void AwardCallBack(string almanacId, AlmanacAwardFeedBack feed)
	{
		// Add throws if almanacId was already recorded, before any drop or bonus is applied.
		dic_GetCombinTotal.Add(almanacId, true);
		// A non-empty drop list goes to the drop system, and the attribute bonus in feed is then
		// ignored.
		if (feed.drop != null && feed.drop.Count > 0)
		{
			List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(feed.drop);
			GameDrop.Instance.CheckDrop(drops);
		}
		else
		{
			// A bonus of an attribute type already held is added to the existing value.
			int held;
			dic_AddAttributev.TryGetValue(feed.type, out held);
			dic_AddAttributev[feed.type] = held + feed.value;
		}
		if (this.gameAwardAlmanacCallBack != null)
		{
			this.gameAwardAlmanacCallBack(almanacId);
		}
	}

	public bool JudgeInGainTotal(string key)
	{
		return dic_GainTotal.ContainsKey(key);
	}

	public bool JudgeGetAlmanacTotal(string key)
	{
		return dic_GetCombinTotal.ContainsKey(key);
	}

	/// <summary>
	/// Types with no recorded bonus give 0.
	/// </summary>
	public int GetAddAttributev(AttributeAddType type)
	{
		if (dic_AddAttributev.ContainsKey((int)type))
		{
			return dic_AddAttributev[(int)type];
		}
		return 0;
	}
}
