/*
 * Tracks the player's current main quest as a GameQuestCtrl, built from the server's quest state
 * and the client quest table. InitGameData seeds it from ServerQuest.current_quest. The add,
 * finish and finish-check handlers, subscribed in InitCallBack, replace or clear it. On a finished
 * main quest the handlers claim its drop and update the stored guidance name for the player.
 * GameQuestCtrl holds one quest's table data and progress, and QuestPrice turns one drop entry
 * into a typed reward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class GameQuestData : GameBase {

	public string mainQuestID = string.Empty;

	private static GameQuestData instance;
	
	public static GameQuestData Instance{
		get{
			if(instance == null)
			{
				instance = new GameQuestData();
			}
			return instance;
		}
	}

	public GameQuestCtrl current_MainQuest;

	private GameQuestData(){}
	
	public override void Init ()
	{	
		// Cleared before the base initialisation, so it stays null after InitGameData when the
		// server lists no current quest.
		current_MainQuest = null;
		base.Init ();
		InitCallBack();
	}
	/// <summary>
	/// Each key overwrites current_MainQuest and mainQuestID, so with several keys the last one
	/// enumerated is kept. Dictionary enumeration order is not defined, so which key that is cannot
	/// be relied on.
	/// </summary>
	public override void InitGameData ()
	{
		Dictionary<string,ServerCurrentQuestCtrl>.KeyCollection keys = ServerQuest.Instance.current_quest.Keys;
		foreach(string key in keys)
		{
			GameQuestCtrl quest = new GameQuestCtrl();
			quest.id = key;
			quest.Init(ServerQuest.Instance.current_quest[key]);
			current_MainQuest = quest;

			mainQuestID =  quest.id;
		}
	}

	public void InitCallBack()
	{
		if(!InitData.Instance.firstLogin){return;}

		ServerQuest.Instance.serverAddQuestCallBack 	+= GameAddQuestCallBack;
		ServerQuest.Instance.serverQuestFinishCallBack 	+= QuestFinishOKCallBack;
		ServerQuest.Instance.serverCheckFinishQuestCallBack += CheckFinishQuestCallBack;
	}
		
	public event GameQuestMainQuestChangeCallBack gameQuestMainQuestChangeCallBack;
	public delegate void GameQuestMainQuestChangeCallBack(GameQuestCtrl quest);
	/// <summary>
	/// An empty list is ignored and only the first id is used. The new quest is read from the
	/// client table with nowCount 0.
	/// </summary>
	public void GameAddQuestCallBack(List<string> list)
	{
		if(list.Count == 0)
		{
			return;
		}
		GameQuestCtrl quest = new GameQuestCtrl();
		quest.id = list[0];
		quest.Init(list[0]);

		current_MainQuest = quest;

		mainQuestID =  quest.id;	

		if(gameQuestMainQuestChangeCallBack != null)
		{
			gameQuestMainQuestChangeCallBack(quest);
		}
	}

	
	public event GameQuestFinishOKCallBack gameQuestFinishOKCallBack;
	public delegate void GameQuestFinishOKCallBack(string questId);
	
	/// <summary>
	/// The drop award and guidance updates apply only when the finished id matches the current main
	/// quest, but listeners are told about every finished id.
	/// </summary>
	public void QuestFinishOKCallBack(string questId,QuestFinishFeedBack feed)
	{
		//Game Quest 数据处理
		if(current_MainQuest != null && current_MainQuest.id.Equals(questId))
		{
			if(!current_MainQuest.dropId.Equals(string.Empty))
			{
				ServerQuest.Instance.AwardMainQuest(questId);
			}

			ClickFinishNoobForFinishMainQuest(questId);
			ClickNewNoobForFinishMainQuest(questId);

			current_MainQuest = null;
		}

		if(gameQuestFinishOKCallBack != null)
		{
			gameQuestFinishOKCallBack(questId);
		}
	}

	/// <summary>
	/// Only the first id of the array is compared. Unlike QuestFinishOKCallBack, listeners are
	/// notified only on a match, and no award is claimed here.
	/// </summary>
	public void CheckFinishQuestCallBack(string[] finishQuest)
	{
		if(current_MainQuest != null && current_MainQuest.id.Equals(finishQuest[0]))
		{
			current_MainQuest = null;
			
			ClickFinishNoobForFinishMainQuest(finishQuest[0]);
			ClickNewNoobForFinishMainQuest(finishQuest[0]);
			
			if(gameQuestFinishOKCallBack != null)
			{
				gameQuestFinishOKCallBack(finishQuest[0]);
			}
		}
	}

	/// <summary>
	/// For Rw10000 and Rw10001 it stores an empty guidance name for the player. This lets the
	/// level-up guidance check store a new one later.
	/// </summary>
	public void ClickFinishNoobForFinishMainQuest(string questId)
	{
		bool need = true;

		switch(questId)
		{
		case "Rw10000":break;
		case "Rw10001":break;
		default:
			need = false;
			break;
		}

		if(need)
		{
			PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName,string.Empty);
		}
	}

	/// <summary>
	/// It is called after ClickFinishNoobForFinishMainQuest, so for Rw10000 the stored name is
	/// first emptied and then set to "T1003". Ids without a case store nothing.
	/// </summary>
	public void ClickNewNoobForFinishMainQuest(string questId)
	{
		string noobGuidanceName = string.Empty;
		switch(questId)
		{
		case "Rw10000" :
			noobGuidanceName = "T1003";
			break;
		case "Rw10010" :
			noobGuidanceName = "T1101";
			break;
		case "Rw10011":
			noobGuidanceName = "T1009";
			break;
		case "Rw10037":
			noobGuidanceName = "T1113";
			break;
		case "Rw10018":
			noobGuidanceName = "T2000";
			break;
		case "Rw10061":
			noobGuidanceName = "T1120";
			break;
		}
		
		if(noobGuidanceName.Equals(string.Empty))
		{
			return;
		}

		PELTERIA_Helper.SaveNoobGuidanceName(GamePlayer.Instance.data.playerName,noobGuidanceName);
		
	}
}

public class GameQuestCtrl
{
	public string id;
	public string name;
	public QuestType mainType;
	public QuestKind type;
	public bool canRepeat;
	public int repeatCount;
	public int nowCount;

	public string talkId;
	public string image;

	
	public QuestCompleteType getType;
	public string[] getValue;//完成条件ID
	public string dropId;
	public QuestPrice[] prices;
	
	/// <summary>
	/// True once progress reaches the repeat count. Example: repeatCount 3 is finished at nowCount
	/// 3, and repeatCount 0 is finished at any count.
	/// </summary>
	public bool finish
	{
		get
		{
			if(nowCount >= repeatCount)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// The table row is looked up by the id field, so id must be set before this call, as
	/// InitGameData does.
	/// </summary>
	public void Init (ServerCurrentQuestCtrl ctrl)
	{
		ClientQuestCtrl client = ClientQuestData.Instance.GetQuestById(id);

		name = client.name;
		image = client.triggerIcon;
		talkId = client.talkId;

		repeatCount = client.repeatCount;

		nowCount = ctrl.count;
		
		dropId = client.dropId;
		
		getValue = client.finishValue;
		
		// The table value is shifted down by one before the cast, so table value 1 becomes the
		// enum member with underlying value 0.
		mainType = (QuestType)(client.mainType  - 1);
		
		getType = (QuestCompleteType)(client.finishType);

		// For NPC-talk quests the first finish value replaces the table talkId, so getValue must
		// have at least one element.
		if(getType == QuestCompleteType.NPCTALK)
		{
			talkId = getValue[0];
		}
	}

	/// <summary>
	/// Same as the overload above, but progress starts at 0. The lookup uses the id field, which
	/// GameAddQuestCallBack sets before calling.
	/// </summary>
	public void Init(string questId)
	{
		ClientQuestCtrl client = ClientQuestData.Instance.GetQuestById(id);
		
		name = client.name;
		
		image = client.triggerIcon;
		
		talkId = client.talkId;
		
		repeatCount = client.repeatCount;
		
		nowCount = 0;
		
		dropId = client.dropId;
		
		getValue = client.finishValue;
		
		mainType = (QuestType)(client.mainType  - 1);
		
		getType = (QuestCompleteType)(client.finishType);

		if(getType == QuestCompleteType.NPCTALK)
		{
			talkId = getValue[0];
		}
	}
		
	/// <summary>
	/// An empty dropId leaves prices as it was. Otherwise prices is rebuilt with one QuestPrice per
	/// drop entry, in the same order.
	/// </summary>
	public void InitDrop()
	{
		if(dropId.Equals(string.Empty)){return;}
		
		ClientDropCtrl[] q_drop = ClientDropData.Instance.dic[dropId];
		prices = new QuestPrice[q_drop.Length];
		
		for(int i = 0; i < q_drop.Length; i++)
		{
			prices[i] = new QuestPrice(q_drop[i]);
		}
	}

	/// <summary>
	/// A string without a case leaves getType unchanged.
	/// </summary>
	public void InitFinishType(string type)
	{
		switch(type)
		{
		case "talk_npc_id":
			getType = QuestCompleteType.NPCTALK;
			break;
		case "dungeon_id":
			getType = QuestCompleteType.ZHANSHENGGUANQIA;
			break;
		case "charge_cumulate":
			getType = QuestCompleteType.CHONGZHI;
			break;
		case "world_talk_count":
			getType = QuestCompleteType.SHIJIEFAYAN;
			break;
		case "friend_count":
			getType = QuestCompleteType.TIANJIAHAOYOU;
			break;
		case "vip_item_buy_count":
			getType = QuestCompleteType.GOUMAIDAOJU;
			break;
		case "arena_win_count":
			getType = QuestCompleteType.JINGJICHANGSHENGLI;
			break;
		case "dungeon_win_count":
			getType = QuestCompleteType.LEIJITONGGUAN;
			break;
		}
	}
}

public class QuestPrice
{
	public DropType type;

	public string value;
	public int count;
	public int level;
	
	/// <summary>
	/// A type string without a case leaves type at DropType's default value. The id, count and
	/// level are copied whatever the type.
	/// </summary>
	public QuestPrice(ClientDropCtrl ctrl)
	{
		switch(ctrl.type)
		{
		case "st":
			type = DropType.ST;
			break;
		case "eq":
			type = DropType.EQUIP;
			break;
		case "card":
			type = DropType.ITEM;
			break;
		case "sk":
			type = DropType.SKILL;
			break;
		case "item":
			type = DropType.ITEM;
			break;
		case "stone":
			type = DropType.STONE;
			break;
		case "gem":
			type = DropType.GEM;
			break;
		case "sp":
			type = DropType.SP;
			break;
		case "exp":
			type = DropType.EXP;
			break;
		case "gold":
			type = DropType.GOLD;
			break;
		}
		
		value = ctrl.id;
		count = ctrl.count;
		level = ctrl.level;
	}
}
