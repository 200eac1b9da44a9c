/*
 * Keeps the client's copy of the player's pet cards and pet chips in step with ServerCard. Each
 * public action forwards a request to ServerCard. A matching private handler, attached in
 * InitCallBack, applies the server's result to dic, allCardDic, chipDic, player money or gems and
 * item counts, then raises a public event for listeners. Init must run before InitGameData, which
 * builds GameCardCtrl objects from ServerCard's dictionary; ClearData detaches the handlers. Query
 * methods build sorted candidate lists for upgrading, melting, evolving, inheriting and teaming,
 * mostly leaving out companions, team members and pets in training.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameCards : GameBase
{
	/// <summary>
	/// Each event below is raised only after the matching server handler has updated local state,
	/// so listeners can read dic and player data directly.
	/// </summary>
	public delegate void GameUpdateCardOKCallBack(int val);

	public delegate void GameCardCheckPotentialCallBack(int pt, int pd, int md);

	public delegate void GameCardConfirmPotentialCallBack();

	public delegate void GameFirstCardLevel8CallBack(int teamIndex);

	public delegate void CardMegaCallBack(bool success, string petId, List<GetItemCtrl> list);

	public delegate void GameAdvancedCardOKCallBack(int stage);

	public delegate void GameCheckTrainOKCallBack(string cardId, int strength, int intelligence, int artifice);

	public delegate void GameCheckTrainCardErrorCallBack(GameErrorType type);

	public delegate void GameConfirmTrainOKCallBack(GameCardCtrl card);

	public delegate void GameConfirmTrainErrorCallBack(GameErrorType type);

	public delegate void GameResolveCardOKCallBack(int trp, string[] args);

	public delegate void GameResolveCardErrorCallBack(GameErrorType error);

	public delegate void GameMatchPartnerOKCallBack(string cardInsId, string partnerId);

	public delegate void GameAssemblyCardOKCallBack(string chipId);

	public delegate void GameAssemblyCardErrorCallBack(GameErrorType error);

	public delegate void GameEvolutionCallBack(GameCardCtrl card);

	public delegate void GameChooseFirstPetOKCallBack(string id);

	public delegate void GameInheritPetOKCallBack();

	public delegate void GameMeltOKCallBack(MeltFeedBack feed);

	public delegate void GameMeltDownOKCallBack(List<GameDropCtrl> drop);

	public delegate void GameGetSkillListOKCallBack(List<string> skills);

	public delegate void GameRefSkillOKCallBack(List<string> skills);

	public delegate void GameRotateSkillOKCallBack(string id);

	public delegate void GameResetSkillOKCallBack();

	public delegate void GameCancelResetSkillOKCallBack();

	public delegate void GameUnLockSkillOKCallBack(int index);

	public delegate void GameSkillRiseCallBack(string id);

	/// <summary>
	/// Card instance id to client card, built from ServerCard.Instance.dic in InitGameData;
	/// GetValue returns null for unknown ids.
	/// </summary>
	public Dictionary<string, GameCardCtrl> dic;

	/// <summary>
	/// Chip id to chip entry; UpdateCardChipNor sets an absolute count and UpdateCardChip adds a
	/// delta.
	/// </summary>
	public Dictionary<string, GameCardChipCtrl> chipDic;

	/// <summary>
	/// One list per nature; the eCardNature.None list holds every card added through InitGameData
	/// or the single-card AddCard, so removal code takes a card out of both its nature list and the
	/// None list.
	/// </summary>
	public Dictionary<eCardNature, List<GameCardCtrl>> allCardDic;

	public Dictionary<eCardNature, List<GameCardChipCtrl>> allPetChipDic;

	/// <summary>
	/// Bag capacity compared against dic's size in BagFull.
	/// </summary>
	public int nowOpenCount;

	/// <summary>
	/// Card instance id to partner instance id; a card counts as a companion when its id appears as
	/// a value here, not as a key.
	/// </summary>
	public Dictionary<string, string> dic_Partner;

	private static GameCards instance;

	public List<string> checkInList;

	public int checkInCount = 1;

	public string checkInStr = string.Empty;

	public int train1Count;

	public int train2Count;

	public List<GameCardCtrl> chooseTeamList;

	/// <summary>
	/// Cards gathered for the parameterless ResolveCards, which sends their ids.
	/// </summary>
	public List<GameCardCtrl> resolveList;

	/// <summary>
	/// Only its count is read here, by GetUpdateMoney.
	/// </summary>
	public List<GameCardCtrl> updateOther;

	public List<string> updateIds;

	public string updateMain = string.Empty;

	public List<GameCardCtrl> sellList;

	/// <summary>
	/// The main and deputy choices exclude each other in SortInheritDeputyCard and
	/// SortInheritMainCard, so one card can't fill both slots.
	/// </summary>
	public string inheritMainPetInsID = string.Empty;

	public string inheritDeputyPetInsID = string.Empty;

	/// <summary>
	/// Created on first access; the constructor is private, so this is the only way to get an
	/// instance.
	/// </summary>
	public static GameCards Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameCards();
			}
			return instance;
		}
	}

	public event GameMatchPartnerOKCallBack gameMatchPartnerOKCallBack;

	public event GameUpdateCardOKCallBack gameUpdateCardOKCallBack;

	public event GameCardCheckPotentialCallBack gameCardCheckPotentialCallBack;

	public event GameCardConfirmPotentialCallBack gameCardConfirmPotentialCallBack;

	public event GameFirstCardLevel8CallBack gameFirstCardLevel8CallBack;

	public event CardMegaCallBack cardMegaCallBack;

	public event GameAdvancedCardOKCallBack gameAdvancedCardOKCallBack;

	public event GameCheckTrainOKCallBack gameCheckTrainOKCallBack;

	public event GameCheckTrainCardErrorCallBack gameCheckTrainCardErrorCallBack;

	public event GameConfirmTrainOKCallBack gameConfirmTrainOKCallBack;

	public event GameConfirmTrainErrorCallBack gameConfirmTrainErrorCallBack;

	public event GameResolveCardOKCallBack gameResolveCardOKCallBack;

	public event GameResolveCardErrorCallBack gameResolveCardErrorCallBack;

	public event GameAssemblyCardOKCallBack gameAssemblyCardOKCallBack;

	public event GameAssemblyCardErrorCallBack gameAssemblyCardErrorCallBack;

	public event GameEvolutionCallBack gameEvolveCardOKCallBack;

	public event GameChooseFirstPetOKCallBack gameChooseFirstPetOKCallBack;

	public event GameInheritPetOKCallBack gameInheritPetOKCallBack;

	public event GameMeltOKCallBack gameMeltOKCallBack;

	public event GameMeltDownOKCallBack gameMeltDownOKCallBack;

	public event GameGetSkillListOKCallBack gameGetSkillListOKCallBack;

	public event GameRefSkillOKCallBack gameRefSkillOKCallBack;

	public event GameRotateSkillOKCallBack gameRotateSkillOKCallBack;

	public event GameResetSkillOKCallBack gameResetSkillOKCallBack;

	public event GameCancelResetSkillOKCallBack gameCancelResetSkillOKCallBack;

	public event GameUnLockSkillOKCallBack gameUnLockSkillOKCallBack;

	public event GameSkillRiseCallBack gameSkillRiseCallBack;

	private GameCards()
	{
	}

	/// <summary>
	/// Looks the id up before indexing, so a missing id yields null instead of a
	/// KeyNotFoundException.
	/// </summary>
	public GameCardCtrl GetValue(string id)
	{
		if (dic.ContainsKey(id))
		{
			return dic[id];
		}
		return null;
	}

	/// <summary>
	/// Resets all lists and dictionaries, so calling it again drops any cards loaded earlier;
	/// InitGameData needs the nature keys added here.
	/// </summary>
	public override void Init()
	{
		base.Init();
		checkInList = new List<string>();
		updateIds = new List<string>();
		chooseTeamList = new List<GameCardCtrl>();
		resolveList = new List<GameCardCtrl>();
		updateOther = new List<GameCardCtrl>();
		sellList = new List<GameCardCtrl>();
		// The same seven keys are added to both dictionaries, so the handlers can index any nature
		// without a ContainsKey check.
		allCardDic = new Dictionary<eCardNature, List<GameCardCtrl>>();
		allCardDic.Add(eCardNature.None, new List<GameCardCtrl>());
		allCardDic.Add(eCardNature.eNatureCao, new List<GameCardCtrl>());
		allCardDic.Add(eCardNature.eNatureChao, new List<GameCardCtrl>());
		allCardDic.Add(eCardNature.eNatureDu, new List<GameCardCtrl>());
		allCardDic.Add(eCardNature.eNatureHuo, new List<GameCardCtrl>());
		allCardDic.Add(eCardNature.eNaturePu, new List<GameCardCtrl>());
		allCardDic.Add(eCardNature.eNatureShui, new List<GameCardCtrl>());
		allPetChipDic = new Dictionary<eCardNature, List<GameCardChipCtrl>>();
		allPetChipDic.Add(eCardNature.None, new List<GameCardChipCtrl>());
		allPetChipDic.Add(eCardNature.eNatureCao, new List<GameCardChipCtrl>());
		allPetChipDic.Add(eCardNature.eNatureChao, new List<GameCardChipCtrl>());
		allPetChipDic.Add(eCardNature.eNatureDu, new List<GameCardChipCtrl>());
		allPetChipDic.Add(eCardNature.eNatureHuo, new List<GameCardChipCtrl>());
		allPetChipDic.Add(eCardNature.eNaturePu, new List<GameCardChipCtrl>());
		allPetChipDic.Add(eCardNature.eNatureShui, new List<GameCardChipCtrl>());
		dic = new Dictionary<string, GameCardCtrl>();
		chipDic = new Dictionary<string, GameCardChipCtrl>();
		// Each chip object is created and initialised but not stored in chipDic or allPetChipDic.
		foreach (ChipCtrl cardChip in ServerCard.Instance.cardChipList)
		{
			GameCardChipCtrl gameCardChipCtrl = new GameCardChipCtrl();
			gameCardChipCtrl.Init(cardChip.chipId, cardChip.count);
		}
		InitCallBack();
	}

	/// <summary>
	/// For each server card: a client card is created, stored in dic by id, filled from server
	/// data, then filed under its nature and under None. dic.Add throws on a repeated id.
	/// </summary>
	public override void InitGameData()
	{
		foreach (string key in ServerCard.Instance.dic.Keys)
		{
			ServerCardCtrl serverCardCtrl = ServerCard.Instance.dic[key];
			GameCardCtrl gameCardCtrl = new GameCardCtrl();
			gameCardCtrl.id = serverCardCtrl.id;
			dic.Add(gameCardCtrl.id, gameCardCtrl);
			gameCardCtrl.InitData(serverCardCtrl);
			allCardDic[(eCardNature)gameCardCtrl.data.nature].Add(gameCardCtrl);
			allCardDic[eCardNature.None].Add(gameCardCtrl);
		}
		train1Count = ServerCard.Instance.train1Count;
		train2Count = ServerCard.Instance.train2Count;
		// This stores the same dictionary object ServerCard holds, so partner changes made through
		// either reference show up in both.
		dic_Partner = ServerCard.Instance.dic_Partner;
		LoginCtrl.nowProgress = "初始化卡牌...";
		nowOpenCount = ServerCard.Instance.nowOpenCount;
	}

	/// <summary>
	/// Handlers are attached only when firstLogin is set. ClearData detaches all of them with no
	/// such check; removing a handler that was never attached does nothing.
	/// </summary>
	private void InitCallBack()
	{
		if (!InitData.Instance.firstLogin)
		{
			return;
		}
		ServerCard.Instance.serverUpdateCardOKCallBack += UpdateCardOKCallBack;
		ServerCard.Instance.serverCheckTrainCardOKCallBack += CheckTrainCardOKHandler;
		ServerCard.Instance.serverTrainOKCallBack += ConfirmTrainOKHandler;
		ServerCard.Instance.serverResolveCardsOKCallBack += ResolveCardOKHandler;
		ServerCard.Instance.serverResolveCardsErrorCallBack += ResolveCardErrorHandler;
		ServerCard.Instance.serverAssemblyCardOKCallBack += AssemblyCardOKHandler;
		ServerCard.Instance.serverChooseFirstPetOKCallBack += ChooseFirstPetOKCallBack;
		ServerCard.Instance.serverCheckPotentialCardOKCallBack += CardCheckPotentialHandler;
		ServerCard.Instance.serverConfirmPotentialCardOKCallBack += CardConfirmPotentialHandler;
		ServerCard.Instance.serverEvolutionOKCallBack += EvolutionOKCallBack;
		ServerCard.Instance.serverMeltOKCallBack += MeltCallBack;
		ServerCard.Instance.serverAdvancedOKCallBack += AdvancedCardOKCallBack;
		ServerCard.Instance.serverGetSkillListOKCallBack += GetSkillListCallBack;
		ServerCard.Instance.serverRefSkillOKCallBack += RefSkillCallBack;
		ServerCard.Instance.serverRotateSkillOKCallBack += RotateSkillCallBack;
		ServerCard.Instance.serverCancelResetSkillOKCallBack += CancelResetSkillCallBack;
		ServerCard.Instance.serverResetSkillOKCallBack += ResetSkillCallBack;
		ServerCard.Instance.serverMeltDownOKCallBack += MeltDownCallBack;
		ServerCard.Instance.serverUpdateCardWithSeedCallBack += UpdateWithSeedCallBack;
		ServerCard.Instance.serverUnLockSkillOKCallBack += UnLockSkillCallBack;
		ServerCard.Instance.serverSkillRiseSegmentCallback += HandleserverSkillRiseSegmentCallback;
		ServerCard.Instance.serverCardMegaCallBack += CardMegaHandler;
		ServerCard.Instance.serverMatchPartnerOKCallBack += HandlerMatchPartnerOKCallBack;
		ServerCard.Instance.serverInheritPetOKCallBack += InheritPetOKCallBack;
	}

	public override void ClearData()
	{
		ServerCard.Instance.serverUpdateCardOKCallBack -= UpdateCardOKCallBack;
		ServerCard.Instance.serverCheckTrainCardOKCallBack -= CheckTrainCardOKHandler;
		ServerCard.Instance.serverTrainOKCallBack -= ConfirmTrainOKHandler;
		ServerCard.Instance.serverResolveCardsOKCallBack -= ResolveCardOKHandler;
		ServerCard.Instance.serverResolveCardsErrorCallBack -= ResolveCardErrorHandler;
		ServerCard.Instance.serverAssemblyCardOKCallBack -= AssemblyCardOKHandler;
		ServerCard.Instance.serverChooseFirstPetOKCallBack -= ChooseFirstPetOKCallBack;
		ServerCard.Instance.serverCheckPotentialCardOKCallBack -= CardCheckPotentialHandler;
		ServerCard.Instance.serverConfirmPotentialCardOKCallBack -= CardConfirmPotentialHandler;
		ServerCard.Instance.serverEvolutionOKCallBack -= EvolutionOKCallBack;
		ServerCard.Instance.serverMeltOKCallBack -= MeltCallBack;
		ServerCard.Instance.serverAdvancedOKCallBack -= AdvancedCardOKCallBack;
		ServerCard.Instance.serverGetSkillListOKCallBack -= GetSkillListCallBack;
		ServerCard.Instance.serverRefSkillOKCallBack -= RefSkillCallBack;
		ServerCard.Instance.serverRotateSkillOKCallBack -= RotateSkillCallBack;
		ServerCard.Instance.serverCancelResetSkillOKCallBack -= CancelResetSkillCallBack;
		ServerCard.Instance.serverResetSkillOKCallBack -= ResetSkillCallBack;
		ServerCard.Instance.serverMeltDownOKCallBack -= MeltDownCallBack;
		ServerCard.Instance.serverUnLockSkillOKCallBack -= UnLockSkillCallBack;
		ServerCard.Instance.serverSkillRiseSegmentCallback -= HandleserverSkillRiseSegmentCallback;
		ServerCard.Instance.serverUpdateCardWithSeedCallBack -= UpdateWithSeedCallBack;
		ServerCard.Instance.serverCardMegaCallBack -= CardMegaHandler;
		ServerCard.Instance.serverMatchPartnerOKCallBack -= HandlerMatchPartnerOKCallBack;
		ServerCard.Instance.serverInheritPetOKCallBack -= InheritPetOKCallBack;
	}

	public void MatchPartner(string cardInsId, string partnerId)
	{
		ServerCard.Instance.MatchPartner(cardInsId, partnerId);
	}

	/// <summary>
	/// An empty partnerId clears an existing pairing. For an id with no pairing, the value is added
	/// as given, even when it is empty.
	/// </summary>
	private void HandlerMatchPartnerOKCallBack(string cardInsId, string partnerId)
	{
		if (dic_Partner.ContainsKey(cardInsId))
		{
			if (string.IsNullOrEmpty(partnerId))
			{
				dic_Partner.Remove(cardInsId);
			}
			else
			{
				dic_Partner[cardInsId] = partnerId;
			}
		}
		else
		{
			dic_Partner.Add(cardInsId, partnerId);
		}
		if (this.gameMatchPartnerOKCallBack != null)
		{
			this.gameMatchPartnerOKCallBack(cardInsId, partnerId);
		}
	}

	public void CardCheckPotential(string cardId, int poType)
	{
		ServerCard.Instance.CheckPotentialCard(cardId, poType);
	}

	/// <summary>
	/// pt, pd and md are passed through untouched. Local gold, gems and the count of item
	/// "it_ql002" are first copied from the server, and the local entry is dropped when the server
	/// no longer lists that item.
	/// </summary>
	private void CardCheckPotentialHandler(int pt, int pd, int md)
	{
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
		if (ServerItem.Instance.datas.ContainsKey("it_ql002"))
		{
			GameItemData.Instance.datas["it_ql002"].count = ServerItem.Instance.datas["it_ql002"].count;
		}
		else
		{
			GameItemData.Instance.datas.Remove("it_ql002");
		}
		if (this.gameCardCheckPotentialCallBack != null)
		{
			this.gameCardCheckPotentialCallBack(pt, pd, md);
		}
	}

	public void CardConfirmPotential(string cardId)
	{
		ServerCard.Instance.ConfirmPotentialCard(cardId);
	}

	/// <summary>
	/// The server's mRes and pRes become the card's md and pd.
	/// </summary>
	private void CardConfirmPotentialHandler(string id)
	{
		dic[id].pt = ServerCard.Instance.dic[id].pt;
		dic[id].md = ServerCard.Instance.dic[id].mRes;
		dic[id].pd = ServerCard.Instance.dic[id].pRes;
		if (this.gameCardConfirmPotentialCallBack != null)
		{
			this.gameCardConfirmPotentialCallBack();
		}
	}

	public void UpdateCard(string mainId, Dictionary<string, string> others)
	{
		ServerCard.Instance.UpdateCard(mainId, others);
	}

	/// <summary>
	/// Both the level-8 check and levelGain read the card's old level, so they must run before
	/// ClientUpdateCard overwrites it. The level-8 event fires once per player name, tracked in
	/// PlayerPrefs, and only for a card in a team that crosses from below 8 to 8 or more.
	/// </summary>
	private void UpdateCardOKCallBack(ServerCardCtrl main, List<string> deleteCard)
	{
		if (!PlayerPrefs.HasKey(GamePlayer.Instance.data.playerName + "_FirstCardLevel8") && dic[main.id].level < 8 && main.level >= 8 && dic[main.id].teamIndex != -1)
		{
			PlayerPrefs.SetString(GamePlayer.Instance.data.playerName + "_FirstCardLevel8", "OK");
			if (this.gameFirstCardLevel8CallBack != null)
			{
				this.gameFirstCardLevel8CallBack(dic[main.id].teamIndex);
			}
		}
		// Example: old level 5, server level 9 gives a gain of 4, which is passed to the update
		// listeners.
		int levelGain = main.level - dic[main.id].level;
		ClientUpdateCard(main);
		ClientRemoveCard(deleteCard);
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		if (this.gameUpdateCardOKCallBack != null)
		{
			this.gameUpdateCardOKCallBack(levelGain);
		}
	}

	public void CardMega(string petId, int money)
	{
		ServerCard.Instance.CardMega(petId, money);
	}

	/// <summary>
	/// Drops are applied and removeId is taken out of all card collections whether or not success
	/// is true. Listeners receive the drops converted through GameTools.GetShowList.
	/// </summary>
	private void CardMegaHandler(bool success, string petId, string removeId, List<GameDropCtrl> drops)
	{
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GameDrop.Instance.CheckDrop(drops);
		RemoveCard(removeId);
		if (cardMegaCallBack != null)
		{
			cardMegaCallBack(success, petId, GameTools.GetShowList(drops));
		}
	}

	public void UpdateWithSeed(string mainId, int[] counts)
	{
		ServerCard.Instance.UpdateCardWithSeed(mainId, counts);
	}

	/// <summary>
	/// levelGain is taken before the local level is overwritten. Star is baseStar plus floor(level
	/// × 0.4): baseStar 2 at level 10 gives 2 + 4 = 6, and at level 7 gives 2 + floor(2.8) = 4.
	/// </summary>
	private void UpdateWithSeedCallBack(string mainId, string[] args)
	{
		int levelGain = ServerCard.Instance.dic[mainId].level - dic[mainId].level;
		dic[mainId].level = ServerCard.Instance.dic[mainId].level;
		dic[mainId].allExp = ServerCard.Instance.dic[mainId].exp;
		dic[mainId].star = dic[mainId].baseStar + Mathf.FloorToInt((float)dic[mainId].level * 0.4f);
		// Position i in args is the amount of seed type i+1 spent; any entry past the fourth is
		// ignored, and int.Parse throws on non-numeric text.
		for (int i = 0; i < args.Length; i++)
		{
			switch (i)
			{
			case 0:
				GameItemData.Instance.RemoveItemCount(GameItemData.Instance.expSeed1, int.Parse(args[i]));
				break;
			case 1:
				GameItemData.Instance.RemoveItemCount(GameItemData.Instance.expSeed2, int.Parse(args[i]));
				break;
			case 2:
				GameItemData.Instance.RemoveItemCount(GameItemData.Instance.expSeed3, int.Parse(args[i]));
				break;
			case 3:
				GameItemData.Instance.RemoveItemCount(GameItemData.Instance.expSeed4, int.Parse(args[i]));
				break;
			}
		}
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		if (this.gameUpdateCardOKCallBack != null)
		{
			this.gameUpdateCardOKCallBack(levelGain);
		}
	}

	public void AdvancedCard(string mainId, List<string> otherIds, int bundleCount)
	{
		ServerCard.Instance.Advanced(mainId, otherIds, bundleCount);
	}

	/// <summary>
	/// Raises the main card's stage by one, takes bundleCount off the local count of the item keyed
	/// by GameItemData.Instance.bullet, and removes that item entry when it reaches exactly zero.
	/// Each consumed card is removed from the None list, the list under its nature field, and dic.
	/// </summary>
	private void AdvancedCardOKCallBack(string mainId, List<string> otherIds, int bundleCount)
	{
		dic[mainId].stage++;
		GameItemData.Instance.datas[GameItemData.Instance.bullet].count -= bundleCount;
		if (GameItemData.Instance.datas[GameItemData.Instance.bullet].count == 0)
		{
			GameItemData.Instance.datas.Remove(GameItemData.Instance.bullet);
		}
		for (int i = 0; i < otherIds.Count; i++)
		{
			GameCardCtrl gameCardCtrl = dic[otherIds[i]];
			allCardDic[eCardNature.None].Remove(gameCardCtrl);
			allCardDic[gameCardCtrl.nature].Remove(gameCardCtrl);
			dic.Remove(otherIds[i]);
		}
		if (this.gameAdvancedCardOKCallBack != null)
		{
			this.gameAdvancedCardOKCallBack(dic[mainId].stage);
		}
	}

	public void CheckTrainCard(int trainLevel, string cardId)
	{
		ServerCard.Instance.TrainCard(trainLevel, cardId);
	}

	/// <summary>
	/// The rolled stats only go to listeners here; the card keeps its old values until
	/// ConfirmTrainOKHandler copies the server's values in.
	/// </summary>
	private void CheckTrainCardOKHandler(string cardId, int strength, int intelligence, int artifice)
	{
		GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
		train1Count = ServerCard.Instance.train1Count;
		train2Count = ServerCard.Instance.train2Count;
		if (this.gameCheckTrainOKCallBack != null)
		{
			this.gameCheckTrainOKCallBack(cardId, strength, intelligence, artifice);
		}
	}

	public void ConfirmTrain(string id)
	{
		ServerCard.Instance.ConfirmTrain(id);
	}

	private void ConfirmTrainOKHandler(string id)
	{
		ServerCardCtrl serverCardCtrl = ServerCard.Instance.dic[id];
		dic[id].strength = serverCardCtrl.strength;
		dic[id].intelligence = serverCardCtrl.intelligence;
		dic[id].artifice = serverCardCtrl.artifice;
		GamePlayer.Instance.data.trainPoint = ServerPlayer.Instance.data.trp;
		if (this.gameConfirmTrainOKCallBack != null)
		{
			this.gameConfirmTrainOKCallBack(dic[id]);
		}
	}

	/// <summary>
	/// Sends the ids of every card in resolveList; the list itself is not cleared here.
	/// </summary>
	public void ResolveCards()
	{
		List<string> list = new List<string>();
		for (int i = 0; i < resolveList.Count; i++)
		{
			list.Add(resolveList[i].id);
		}
		ServerCard.Instance.ResolveCards(list);
	}

	public void ResolveCards(List<string> args)
	{
		ServerCard.Instance.ResolveCards(args);
	}

	/// <summary>
	/// Each resolved id must still be in dic, or the indexer throws. The trp argument goes to
	/// listeners, while the stored train points are copied from ServerPlayer.
	/// </summary>
	public void ResolveCardOKHandler(int trp, string[] args)
	{
		foreach (string id in args)
		{
			GameCardCtrl gameCardCtrl = dic[id];
			allCardDic[(eCardNature)gameCardCtrl.data.nature].Remove(gameCardCtrl);
			allCardDic[eCardNature.None].Remove(gameCardCtrl);
			dic.Remove(id);
		}
		GamePlayer.Instance.data.trainPoint = ServerPlayer.Instance.data.trp;
		if (this.gameResolveCardOKCallBack != null)
		{
			this.gameResolveCardOKCallBack(trp, args);
		}
	}

	public void ResolveCardErrorHandler(GameErrorType error)
	{
		if (this.gameResolveCardErrorCallBack != null)
		{
			this.gameResolveCardErrorCallBack(error);
		}
	}

	/// <summary>
	/// Returns false, and makes no server call, when no card of the given qualities passes
	/// GetQualityCards' filters.
	/// </summary>
	public bool GameResolveQualityCards(List<QuType> qualitys)
	{
		List<string> list = new List<string>();
		foreach (QuType quality in qualitys)
		{
			list.AddRange(GetQualityCards(quality));
		}
		if (list.Count > 0)
		{
			ResolveCards(list);
			return true;
		}
		return false;
	}

	public void AssemblyCard(string petId)
	{
		ServerCard.Instance.AssemblyCard(petId);
	}

	/// <summary>
	/// count is the chip's new total, so UpdateCardChipNor sets it rather than adding to it; a
	/// total of zero removes the chip.
	/// </summary>
	public void AssemblyCardOKHandler(GameDropCtrl drop, string chipId, int count)
	{
		GameDrop.Instance.CheckDrop(drop);
		UpdateCardChipNor(chipId, count);
		if (this.gameAssemblyCardOKCallBack != null)
		{
			this.gameAssemblyCardOKCallBack(chipId);
		}
	}

	public void Evolution(string cardId)
	{
		ServerCard.Instance.Evolution(cardId);
	}

	/// <summary>
	/// The new card is added before preId is removed, because the team slot and the evolution costs
	/// are both looked up through the old card. A teamed card's slot is handed to the new card and
	/// its luck is set up again. The cost items from ClientEvolution and evoNum of
	/// "it_jinhuajiaonang" are then deducted locally.
	/// </summary>
	private void EvolutionOKCallBack(string preId, string nowId)
	{
		AddCard(ServerCard.Instance.dic[nowId]);
		dic[nowId].stage = 0;
		if (dic[preId].teamIndex != -1)
		{
			dic[nowId].teamIndex = dic[preId].teamIndex;
			GameTeam.Instance.teams[dic[nowId].teamIndex].card = dic[nowId];
			GameTeam.Instance.teams[dic[nowId].teamIndex].card.InitLuck();
		}
		string itemId = ClientEvolution.Instance.dic[dic[preId].cardId].itemId;
		int itemNum = ClientEvolution.Instance.dic[dic[preId].cardId].itemNum;
		int evoNum = ClientEvolution.Instance.dic[dic[preId].cardId].evoNum;
		GameItemData.Instance.RemoveItemCount(itemId, itemNum);
		GameItemData.Instance.RemoveItemCount("it_jinhuajiaonang", evoNum);
		RemoveCard(preId);
		if (this.gameEvolveCardOKCallBack != null)
		{
			this.gameEvolveCardOKCallBack(dic[nowId]);
		}
	}

	public void ChooseFirstPet(string petId)
	{
		ServerCard.Instance.ChooseFirstPet(petId);
	}

	private void ChooseFirstPetOKCallBack(string id)
	{
		AddCard(ServerCard.Instance.dic[id]);
		if (this.gameChooseFirstPetOKCallBack != null)
		{
			this.gameChooseFirstPetOKCallBack(id);
		}
	}

	public void InheritPet(string mainPetInsID, string deputyPetInsID)
	{
		ServerCard.Instance.InheritPet(mainPetInsID, deputyPetInsID);
	}

	/// <summary>
	/// args[0] is the giver and args[1] the receiver. The receiver takes the giver's baseStar, and
	/// each of its stats becomes its card type's base value plus the giver's added amount. The
	/// giver is then removed. instance is this same singleton object.
	/// </summary>
	private void InheritPetOKCallBack(Response res)
	{
		Debug.Log("GameRes:" + res.value);
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GameItemData.Instance.RemoveItemCount(ClientPetInherit.Instance.inheritData.itemId, ClientPetInherit.Instance.inheritData.amount);
		string giverId = res.args[0].ToString();
		string receiverId = res.args[1].ToString();
		GameCardCtrl giverCard = instance.dic[giverId];
		GameCardCtrl receiverCard = instance.dic[receiverId];
		receiverCard.baseStar = giverCard.baseStar;
		receiverCard.artifice = giverCard.AddAft + ClientCardData.Instance.GetClientCardCtrl(receiverCard.cardId).artifice;
		receiverCard.strength = giverCard.AddStr + ClientCardData.Instance.GetClientCardCtrl(receiverCard.cardId).strength;
		receiverCard.intelligence = giverCard.AddIni + ClientCardData.Instance.GetClientCardCtrl(receiverCard.cardId).intelligence;
		instance.RemoveCard(giverId);
		if (this.gameInheritPetOKCallBack != null)
		{
			this.gameInheritPetOKCallBack();
		}
	}

	/// <summary>
	/// Stores the card in dic, then files it under its nature and under None; dic.Add throws if the
	/// id is already present.
	/// </summary>
	public void AddCard(ServerCardCtrl _card)
	{
		GameCardCtrl gameCardCtrl = new GameCardCtrl();
		gameCardCtrl.id = _card.id;
		dic.Add(gameCardCtrl.id, gameCardCtrl);
		gameCardCtrl.InitData(_card);
		allCardDic[(eCardNature)gameCardCtrl.data.nature].Add(gameCardCtrl);
		allCardDic[eCardNature.None].Add(gameCardCtrl);
	}

	/// <summary>
	/// Null or empty arrays are ignored. Cards added here go into dic only, not into allCardDic.
	/// </summary>
	public void AddCard(ServerCardCtrl[] cards)
	{
		if (cards != null && cards.Length != 0)
		{
			for (int i = 0; i < cards.Length; i++)
			{
				GameCardCtrl gameCardCtrl = new GameCardCtrl();
				gameCardCtrl.id = cards[i].id;
				dic.Add(gameCardCtrl.id, gameCardCtrl);
				gameCardCtrl.InitData(cards[i]);
			}
		}
	}

	/// <summary>
	/// A count of zero removes the chip from chipDic and from both the None list and its nature
	/// list in allPetChipDic, using the nature from ClientCardData. A new chip is added to chipDic
	/// only.
	/// </summary>
	public void UpdateCardChipNor(string chipId, int count)
	{
		if (count == 0)
		{
			eCardNature nature = (eCardNature)ClientCardData.Instance.dic[chipId].nature;
			allPetChipDic[eCardNature.None].Remove(chipDic[chipId]);
			allPetChipDic[nature].Remove(chipDic[chipId]);
			chipDic.Remove(chipId);
		}
		else if (chipDic.ContainsKey(chipId))
		{
			chipDic[chipId].count = count;
		}
		else
		{
			GameCardChipCtrl gameCardChipCtrl = new GameCardChipCtrl();
			gameCardChipCtrl.petId = chipId;
			gameCardChipCtrl.count = count;
			chipDic.Add(gameCardChipCtrl.petId, gameCardChipCtrl);
		}
	}

	/// <summary>
	/// Adds count to an existing chip's total. A count of zero still removes the chip entirely, the
	/// same as in UpdateCardChipNor.
	/// </summary>
	public void UpdateCardChip(string chipId, int count)
	{
		if (count == 0)
		{
			eCardNature nature = (eCardNature)ClientCardData.Instance.dic[chipId].nature;
			allPetChipDic[eCardNature.None].Remove(chipDic[chipId]);
			allPetChipDic[nature].Remove(chipDic[chipId]);
			chipDic.Remove(chipId);
		}
		else if (chipDic.ContainsKey(chipId))
		{
			chipDic[chipId].count += count;
		}
		else
		{
			GameCardChipCtrl gameCardChipCtrl = new GameCardChipCtrl();
			gameCardChipCtrl.petId = chipId;
			gameCardChipCtrl.count = count;
			chipDic.Add(gameCardChipCtrl.petId, gameCardChipCtrl);
		}
	}

	/// <summary>
	/// Each card in updateOther costs 1500: three cards give 4500.
	/// </summary>
	public int GetUpdateMoney()
	{
		int count = updateOther.Count;
		return count * 1500;
	}

	/// <summary>
	/// Throws if id is not in dic. The card is removed from the list under its data.nature, from
	/// the None list, and from dic.
	/// </summary>
	public void RemoveCard(string id)
	{
		GameCardCtrl gameCardCtrl = dic[id];
		allCardDic[(eCardNature)gameCardCtrl.data.nature].Remove(gameCardCtrl);
		allCardDic[eCardNature.None].Remove(gameCardCtrl);
		dic.Remove(id);
	}

	private void ClientRemoveCard(List<string> ids)
	{
		foreach (string id in ids)
		{
			GameCardCtrl gameCardCtrl = dic[id];
			allCardDic[(eCardNature)gameCardCtrl.data.nature].Remove(gameCardCtrl);
			allCardDic[eCardNature.None].Remove(gameCardCtrl);
			dic.Remove(id);
		}
	}

	/// <summary>
	/// cardId is replaced before data is looked up again, so a card that changes type after
	/// upgrading gets that type's data. The skill level is then set to the recomputed star.
	/// </summary>
	private void ClientUpdateCard(ServerCardCtrl ctrl)
	{
		GameCardCtrl gameCardCtrl = dic[ctrl.id];
		gameCardCtrl.level = ctrl.level;
		gameCardCtrl.cardId = ctrl.cardId;
		gameCardCtrl.allExp = ctrl.exp;
		gameCardCtrl.data = ClientCardData.Instance.GetClientCardCtrl(gameCardCtrl.cardId);
		gameCardCtrl.star = gameCardCtrl.baseStar + Mathf.FloorToInt((float)gameCardCtrl.level * 0.4f);
		gameCardCtrl.skill.level = gameCardCtrl.star;
	}

	public CardUpdateInfo GetCardUpdateInfo(string main, List<string> ids)
	{
		CardUpdateInfo cardUpdateInfo = new CardUpdateInfo();
		return cardUpdateInfo;
	}

	/// <summary>
	/// The key quality × 1000 + level ranks any higher quality first as long as levels stay under
	/// 1000: quality 3 level 25 (3025) comes before quality 2 level 99 (2099).
	/// </summary>
	public List<GameCardCtrl> SortInheritMainCard()
	{
		return dic.Values.OrderByDescending((GameCardCtrl card) => (int)card.quality * 1000 + card.level).Where((GameCardCtrl card) => WasFree(card) && card.id != inheritDeputyPetInsID).ToList();
	}

	public List<GameCardCtrl> SortInheritDeputyCard()
	{
		return dic.Values.OrderByDescending((GameCardCtrl card) => (int)card.quality * 1000 + card.level).Where((GameCardCtrl card) => IsHaveTrained(card) && WasFree(card) && card.id != inheritMainPetInsID).ToList();
	}

	/// <summary>
	/// Counts as trained if any stat has an added amount or its base star is above 1.
	/// </summary>
	public bool IsHaveTrained(GameCardCtrl card)
	{
		if (card.AddAft > 0 || card.AddIni > 0 || card.AddStr > 0 || card.baseStar > 1)
		{
			return true;
		}
		return false;
	}

	public List<GameCardCtrl> SortCardByQualityAndLevelDown(List<GameCardCtrl> tempCard)
	{
		return tempCard.OrderByDescending((GameCardCtrl card) => (int)card.quality * 1000 + card.level).ToList();
	}

	public List<GameCardChipCtrl> SortCardChipByQualityDown()
	{
		// Highest tinySpot of each chip's card data comes first.
		return chipDic.Values.OrderByDescending((GameCardChipCtrl chip) => ClientCardData.Instance.GetClientCardCtrl(chip.petId).tinySpot).ToList();
	}

	public List<GameCardCtrl> SortCardByQualityAndLevelUp(List<GameCardCtrl> tempCard, Dictionary<string, string> removeDic)
	{
		// Ascending order, and any card whose id is a key in removeDic is left out.
		return tempCard.OrderBy((GameCardCtrl card) => card.data.tinySpot * 1000 + card.level).Where((GameCardCtrl card) => !removeDic.ContainsKey(card.id)).ToList();
	}

	/// <summary>
	/// Starts from all non-companion cards, lowest tinySpot first, then takes out team cards, pets
	/// in training and the keys of removeList. Each key in GameEducate.Instance.trainingPetsList
	/// and removeList must be in dic, or the indexer throws.
	/// </summary>
	public List<GameCardCtrl> AutoGetUpgradeCard(Dictionary<string, string> removeList)
	{
		List<GameCardCtrl> list = (from card in dic.Values.OrderBy((GameCardCtrl card) => card.data.tinySpot)
			where !WasCompanion(card.id)
			select card).ToList();
		foreach (GameTeamCtrl team in GameTeam.Instance.teams)
		{
			if (team.card != null && list.Contains(team.card))
			{
				list.Remove(team.card);
			}
		}
		foreach (string trainingPets in GameEducate.Instance.trainingPetsList)
		{
			if (list.Contains(dic[trainingPets]))
			{
				list.Remove(dic[trainingPets]);
			}
		}
		foreach (string key in removeList.Keys)
		{
			if (list.Contains(dic[key]))
			{
				list.Remove(dic[key]);
			}
		}
		return list;
	}

	/// <summary>
	/// Keeps only cards whose quality value is 4 or more, then takes out companions, team cards and
	/// pets in training.
	/// </summary>
	public List<GameCardCtrl> AutoGetMeltCard()
	{
		List<GameCardCtrl> list = (from card in dic.Values.OrderBy((GameCardCtrl card) => (int)card.quality)
			where (int)card.quality >= 4 && !WasCompanion(card.id)
			select card).ToList();
		foreach (GameTeamCtrl team in GameTeam.Instance.teams)
		{
			if (team.card != null && list.Contains(team.card))
			{
				list.Remove(team.card);
			}
		}
		foreach (string trainingPets in GameEducate.Instance.trainingPetsList)
		{
			if (list.Contains(dic[trainingPets]))
			{
				list.Remove(dic[trainingPets]);
			}
		}
		return list;
	}

	/// <summary>
	/// Candidates are cards whose cardId has an entry in ClientMegaData, minus companions, team
	/// cards and pets in training.
	/// </summary>
	public List<GameCardCtrl> GetMegaCard(List<GameCardCtrl> tempCard)
	{
		List<GameCardCtrl> list = (from card in dic.Values.OrderBy((GameCardCtrl card) => (int)card.quality)
			where ClientMegaData.Instance.dic.ContainsKey(card.cardId) && !WasCompanion(card.id)
			select card).ToList();
		foreach (GameTeamCtrl team in GameTeam.Instance.teams)
		{
			if (team.card != null && list.Contains(team.card))
			{
				list.Remove(team.card);
			}
		}
		foreach (string trainingPets in GameEducate.Instance.trainingPetsList)
		{
			if (list.Contains(dic[trainingPets]))
			{
				list.Remove(dic[trainingPets]);
			}
		}
		return list;
	}

	/// <summary>
	/// Keeps every card with quality value 3 or more, with no exclusions for team, companion or
	/// training.
	/// </summary>
	public List<GameCardCtrl> GetMeltDownCard()
	{
		List<GameCardCtrl> list = (from card in dic.Values.OrderBy((GameCardCtrl card) => (int)card.quality)
			where (int)card.quality >= 3
			select card).ToList();
		return list;
	}

	public List<GameCardCtrl> GetEvolutionCard()
	{
		List<GameCardCtrl> list = (from card in dic.Values.OrderBy((GameCardCtrl card) => card.data.tinySpot)
			where card.CanEvolution && !WasCompanion(card.id)
			select card).ToList();
		return list;
	}

	public List<GameCardCtrl> GetAdvCard()
	{
		List<GameCardCtrl> list = (from card in dic.Values.OrderByDescending((GameCardCtrl card) => (int)card.quality * 1000 + card.level)
			select card).ToList();
		return list;
	}

	/// <summary>
	/// Finds other instances with the same cardId in the given card's nature list, then takes out
	/// companions, team cards, pets in training and the card itself.
	/// </summary>
	public List<GameCardCtrl> GetStageCtrlCount(string id)
	{
		GameCardCtrl card = dic[id];
		List<GameCardCtrl> list = allCardDic[card.nature];
		List<GameCardCtrl> candidates = (from com in list
			where card.cardId.Equals(com.cardId) && !WasCompanion(com.id)
			select com).ToList();
		foreach (GameTeamCtrl team in GameTeam.Instance.teams)
		{
			if (team.card != null && candidates.Contains(team.card))
			{
				candidates.Remove(team.card);
			}
		}
		foreach (string trainingPets in GameEducate.Instance.trainingPetsList)
		{
			if (candidates.Contains(dic[trainingPets]))
			{
				candidates.Remove(dic[trainingPets]);
			}
		}
		candidates.Remove(card);
		return candidates;
	}

	/// <summary>
	/// Same filters as AutoGetUpgradeCard, but ordered by quality × 1000 + level ascending.
	/// List.Remove returns false when the team card is absent, so the missing Contains check does
	/// no harm.
	/// </summary>
	public List<GameCardCtrl> GetUpgradeCard(Dictionary<string, string> removeList)
	{
		List<GameCardCtrl> list = (from card in dic.Values.OrderBy((GameCardCtrl card) => (int)card.quality * 1000 + card.level)
			where !WasCompanion(card.id)
			select card).ToList();
		foreach (GameTeamCtrl team in GameTeam.Instance.teams)
		{
			if (team.card != null)
			{
				list.Remove(team.card);
			}
		}
		foreach (string trainingPets in GameEducate.Instance.trainingPetsList)
		{
			if (list.Contains(dic[trainingPets]))
			{
				list.Remove(dic[trainingPets]);
			}
		}
		foreach (string key in removeList.Keys)
		{
			if (list.Contains(dic[key]))
			{
				list.Remove(dic[key]);
			}
		}
		return list;
	}

	/// <summary>
	/// remo serves as a set of the cardIds in use by any team; the null values are never read. A
	/// card is dropped when it shares a cardId with a teamed card or is a companion.
	/// </summary>
	public List<GameCardCtrl> SortTeamCard(List<GameCardCtrl> tempCard)
	{
		Dictionary<string, string> remo = new Dictionary<string, string>();
		foreach (GameTeamCtrl team in GameTeam.Instance.teams)
		{
			if (team.card != null && !remo.ContainsKey(team.card.cardId))
			{
				remo.Add(team.card.cardId, null);
			}
		}
		List<GameCardCtrl> list = tempCard.OrderByDescending((GameCardCtrl card) => card.data.tinySpot * 1000 + card.level).Where((GameCardCtrl card) => !remo.ContainsKey(card.cardId) && !WasCompanion(card.id)).ToList();
		foreach (GameTeamCtrl team in GameTeam.Instance.teams)
		{
			if (team.card != null)
			{
				list.Remove(team.card);
			}
		}
		return list;
	}

	/// <summary>
	/// Works on ids instead of card objects; the ids in trainingPetsList are compared directly,
	/// without a dic lookup.
	/// </summary>
	public List<string> GetQualityCards(QuType quality)
	{
		List<string> list = dic.Keys.Where((string id) => dic[id].quality == quality && !WasCompanion(id)).ToList();
		foreach (GameTeamCtrl team in GameTeam.Instance.teams)
		{
			if (team.card != null && list.Contains(team.card.id))
			{
				list.Remove(team.card.id);
			}
		}
		foreach (string trainingPets in GameEducate.Instance.trainingPetsList)
		{
			if (list.Contains(trainingPets))
			{
				list.Remove(trainingPets);
			}
		}
		return list;
	}

	/// <summary>
	/// Highest tinySpot × 1000 + level first; only the keys of removeList are filtered out.
	/// </summary>
	public List<GameCardCtrl> SortEducateCards(Dictionary<string, string> removeList)
	{
		List<GameCardCtrl> list = dic.Values.OrderByDescending((GameCardCtrl card) => card.data.tinySpot * 1000 + card.level).ToList();
		foreach (string key in removeList.Keys)
		{
			if (list.Contains(dic[key]))
			{
				list.Remove(dic[key]);
			}
		}
		return list;
	}

	/// <summary>
	/// True once the card count reaches nowOpenCount, so a bag with exactly nowOpenCount cards
	/// already counts as full.
	/// </summary>
	public bool BagFull()
	{
		if (dic.Keys.Count >= nowOpenCount)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Follows lastId links in ClientEvolution twice from the chosen starter, giving three ids.
	/// Each step throws if the id has no ClientEvolution entry.
	/// </summary>
	public string[] SecondDayPets()
	{
		string[] pets = new string[3];
		string starterId = string.Empty;
		starterId = GetChoosePet();
		pets[0] = starterId;
		string secondId = (pets[1] = ClientEvolution.Instance.dic[starterId].lastId);
		pets[2] = ClientEvolution.Instance.dic[secondId].lastId;
		return pets;
	}

	/// <summary>
	/// Only the three listed pet ids map to a drop key; any other id gives an empty string.
	/// </summary>
	public string GetSecondDayDrop(string id)
	{
		string result = string.Empty;
		switch (id)
		{
		case "pet10001_2":
			result = "two_day_login1";
			break;
		case "pet10004_2":
			result = "two_day_login2";
			break;
		case "pet10007_2":
			result = "two_day_login3";
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns the cardId of the first card flagged BeFirstThreePet, in dic's enumeration order,
	/// and falls back to "pet10001_2" when there is none.
	/// </summary>
	public string GetChoosePet()
	{
		List<GameCardCtrl> list = dic.Values.Where((GameCardCtrl card) => card.BeFirstThreePet).ToList();
		if (list.Count > 0)
		{
			return list[0].cardId;
		}
		return "pet10001_2";
	}

	public void Melt(Dictionary<string, string> arg)
	{
		ServerCard.Instance.Melt(arg);
	}

	/// <summary>
	/// Removes each melted card, copies crystals from the server, and for each exp-seed entry of
	/// types 1 to 4 adds the server's record for that seed item; other types are skipped.
	/// </summary>
	private void MeltCallBack(MeltFeedBack feed, string[] removeCards)
	{
		for (int i = 0; i < removeCards.Length; i++)
		{
			RemoveCard(removeCards[i]);
		}
		GamePlayer.Instance.data.crystal = ServerPlayer.Instance.data.crystal;
		for (int j = 0; j < feed.expSeedBeans.Count; j++)
		{
			switch (feed.expSeedBeans[j].expType)
			{
			case 1:
				GameItemData.Instance.AddItem(ServerItem.Instance.datas[GameItemData.Instance.expSeed1]);
				break;
			case 2:
				GameItemData.Instance.AddItem(ServerItem.Instance.datas[GameItemData.Instance.expSeed2]);
				break;
			case 3:
				GameItemData.Instance.AddItem(ServerItem.Instance.datas[GameItemData.Instance.expSeed3]);
				break;
			case 4:
				GameItemData.Instance.AddItem(ServerItem.Instance.datas[GameItemData.Instance.expSeed4]);
				break;
			}
		}
		if (this.gameMeltOKCallBack != null)
		{
			this.gameMeltOKCallBack(feed);
		}
	}

	public void MeltDown(string id)
	{
		ServerCard.Instance.MeltDown(id);
	}

	/// <summary>
	/// Resets the card to stage 0, level 1 and no exp; with level 1 the star is baseStar +
	/// floor(0.4), which equals baseStar.
	/// </summary>
	private void MeltDownCallBack(string id, List<GameDropCtrl> drop)
	{
		dic[id].stage = 0;
		dic[id].level = 1;
		dic[id].allExp = 0;
		dic[id].star = dic[id].baseStar + Mathf.FloorToInt((float)dic[id].level * 0.4f);
		GameDrop.Instance.CheckDrop(drop);
		if (this.gameMeltDownOKCallBack != null)
		{
			this.gameMeltDownOKCallBack(drop);
		}
	}

	public void GetSkillList(string cardId, int index)
	{
		ServerCard.Instance.GetSkillList(cardId, index);
	}

	private void GetSkillListCallBack(List<string> skills)
	{
		if (this.gameGetSkillListOKCallBack != null)
		{
			this.gameGetSkillListOKCallBack(skills);
		}
	}

	public void RefSkill(string cardId, int index, int gold)
	{
		ServerCard.Instance.RefSkill(cardId, index, gold);
	}

	/// <summary>
	/// Stores the server's refresh count on skill slot index of that card and copies gold from the
	/// server.
	/// </summary>
	private void RefSkillCallBack(string cardId, int index, int count, List<string> skills)
	{
		dic[cardId].skills[index].refCount = count;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		if (this.gameRefSkillOKCallBack != null)
		{
			this.gameRefSkillOKCallBack(skills);
		}
	}

	public void RotateSkill(string cardId, int index)
	{
		ServerCard.Instance.RotateSkill(cardId, index);
	}

	/// <summary>
	/// When the player holds enough "it_jineng_chongzhi", the items are deducted locally. Otherwise
	/// only the gem total is copied from the server.
	/// </summary>
	private void RotateSkillCallBack(string skillId, int needItemCount)
	{
		if (GameItemData.Instance.GetItemCount("it_jineng_chongzhi") >= needItemCount)
		{
			GameItemData.Instance.RemoveItemCount("it_jineng_chongzhi", needItemCount);
		}
		else
		{
			GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
		}
		if (this.gameRotateSkillOKCallBack != null)
		{
			this.gameRotateSkillOKCallBack(skillId);
		}
	}

	public void ResetSkill(string cardId, int index, string skillId)
	{
		ServerCard.Instance.ResetSkill(cardId, index, skillId);
	}

	/// <summary>
	/// Rebuilds the slot from the server's skill data instead of changing the old object in place.
	/// </summary>
	private void ResetSkillCallBack(string cardId, int index, string id)
	{
		GameSkillCtrl gameSkillCtrl = new GameSkillCtrl();
		gameSkillCtrl.InitData(ServerCard.Instance.dic[cardId].skills[index]);
		dic[cardId].skills[index] = gameSkillCtrl;
		if (this.gameResetSkillOKCallBack != null)
		{
			this.gameResetSkillOKCallBack();
		}
	}

	public void CancelResetSkill(string cardId, int index)
	{
		ServerCard.Instance.CancelResetSkill(cardId, index);
	}

	public void CancelResetSkillCallBack()
	{
		if (this.gameCancelResetSkillOKCallBack != null)
		{
			this.gameCancelResetSkillOKCallBack();
		}
	}

	/// <summary>
	/// Adds up the exp each card is worth, then splits the total greedily into 100000, 10000, 1000
	/// and 100 units. 123456 gives 1, 2, 3, 4 with 56 left over and discarded. ids must all be in
	/// dic.
	/// </summary>
	public int[] GetMeltCount(List<string> ids)
	{
		int[] counts = new int[4];
		int totalExp = 0;
		for (int i = 0; i < ids.Count; i++)
		{
			string key = ids[i];
			GameCardCtrl gameCardCtrl = dic[key];
			totalExp += ClientCardExp.Instance.GetAllExp(gameCardCtrl.quality, gameCardCtrl.level);
		}
		counts[0] = Mathf.FloorToInt((float)totalExp / 100000f);
		totalExp -= counts[0] * 100000;
		counts[1] = Mathf.FloorToInt((float)totalExp / 10000f);
		totalExp -= counts[1] * 10000;
		counts[2] = Mathf.FloorToInt((float)totalExp / 1000f);
		totalExp -= counts[2] * 1000;
		counts[3] = Mathf.FloorToInt((float)totalExp / 100f);
		return counts;
	}

	public void UnLockSkill(string cardId, int index)
	{
		ServerCard.Instance.UnLock(cardId, index);
	}

	private void UnLockSkillCallBack(string cardId, int index)
	{
		if (this.gameUnLockSkillOKCallBack != null)
		{
			this.gameUnLockSkillOKCallBack(index);
		}
	}

	public void SkillRiseSegment(string cardId, string materialId)
	{
		ServerCard.Instance.SkillRiseSegment(cardId, materialId);
	}

	/// <summary>
	/// Raises baseStar by one, then InitFightData recomputes the card's combat values from it.
	/// </summary>
	private void HandleserverSkillRiseSegmentCallback(string id)
	{
		GameCardCtrl gameCardCtrl = dic[id];
		gameCardCtrl.baseStar++;
		gameCardCtrl.InitFightData();
		if (this.gameSkillRiseCallBack != null)
		{
			this.gameSkillRiseCallBack(id);
		}
	}

	/// <summary>
	/// Free means not a companion, not in any team (teamIndex -1) and not in training.
	/// </summary>
	public bool WasFree(GameCardCtrl card)
	{
		if (!WasCompanion(card.id) && card.teamIndex.Equals(-1) && !WasEducate(card.id))
		{
			return true;
		}
		return false;
	}

	public bool WasEducate(string cardInsId)
	{
		if (GameEducate.Instance.trainingPetsList.Contains(cardInsId))
		{
			return true;
		}
		return false;
	}

	public bool WasCompanion(string cardInsId)
	{
		if (dic_Partner.ContainsValue(cardInsId))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns null when the card has no pairing stored.
	/// </summary>
	public string GetCompanion(string cardInsId)
	{
		if (dic_Partner.ContainsKey(cardInsId))
		{
			return dic_Partner[cardInsId];
		}
		return null;
	}

	/// <summary>
	/// Returns instance ids of cards that are in no team, are not companions, have a cardId listed
	/// in matchId and differ from selfId. selfId is compared with cardId, not with the instance id.
	/// Lowest quality comes first.
	/// </summary>
	public List<string> GetCompanionCard(List<string> matchId, string selfId)
	{
		List<string> list = (from card in dic.Values.OrderBy((GameCardCtrl card) => (int)card.quality)
			where card.teamIndex.Equals(-1) && matchId.Contains(card.cardId) && !card.cardId.Equals(selfId) && !WasCompanion(card.id)
			select card into card
			select card.id).ToList();
		return list;
	}
}
