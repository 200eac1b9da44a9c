/*
 * Resets per-feature counters and flags held by game and server singletons. A scene object sets
 * the static instance in Awake, and each non-empty public method resets one feature. The battle
 * and skill resets run as coroutines that yield once per outer entry, spreading the work over
 * frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameReset : MonoBehaviour {

	private static GameReset ins;
	
	void Awake()
	{
		ins = this;
	}
	
	public static GameReset Ins
	{
		get{
			return ins;
		}
	}
	
	//重置点金手次数
	public void PayCardReset()
	{
		ServerMall.Instance.payCard.todayWasUsing = false;
	}
	//重置8天登录
	public void EightDayReset()
	{
		ServerEight.Instance.ifTodayHasAward = false;
	}
	//重置战役次数
	public void BattleReset()
	{
		StartCoroutine(ResetBattleCount());
	}
	IEnumerator ResetBattleCount()
	{
		// With three daily-info dictionaries, the first is zeroed during the call and the third
		// two frames later, since yield return 0 waits one frame.
		foreach(Dictionary<string,ServerBattleDailyInfo> battle in ServerBattle.Instance.battleDailyInfo.Values)
		{
			foreach(ServerBattleDailyInfo field in battle.Values)
			{
				field.count = 0;
				field.buyCount = 0;
			}
			yield return 0;
		}
	}
	//重置精英战次数
	public void EliteReset()
	{
		ServerBattle.Instance.eliteBattleCount = 3;
		ServerBattle.Instance.eliteBattleBuyCount = 0;
	}
	//重置捕捉次数
	public void CaptrueReset()
	{
		ServerPetCaptrue.Instance.ResetFieldCount();
	}
	//重置探索次数
	public void ExporeReset()
	{
	}
	//重置任务
	public void EveryDayQuestReset()
	{
	}
	//重置污染多次
	public void InfectReset()
	{
	}
	//重置竞技场次数
	public void RankReset()
	{
		// GameRank's total is written first and then copied into hasChallengeCount, so both sides
		// hold the same count.
		ServerRank.Instance.pvpFeed.arenaTimes = GameRank.Instance.GetTotalCount(); 
		GameRank.Instance.hasChallengeCount = ServerRank.Instance.pvpFeed.arenaTimes;
	}
	//重置爬塔
	public void TowerReset()
	{
		ServerCopter.Instance.tower.challengeNum = 3;
	}
	//重置商城每天购买的东西
	public void ItemReset()
	{
		// A new dictionary is built because changing values during the foreach would throw.
		// Each day's bought count goes back to 0: stored 3 gives 0.
		Dictionary<string,int> dic = new Dictionary<string, int>();
		foreach(KeyValuePair<string,int> data in GameMall.Instance.alreadyBuyItemCountDic)
		{
			string itemId = data.Key;
			dic.Add(itemId,0);
		}
		GameMall.Instance.alreadyBuyItemCountDic = dic;
	}
	//重置卡片技能次数
	public void SkillReset()
	{
		StartCoroutine("ResetSkillRefCount");
	}
	IEnumerator ResetSkillRefCount()
	{
		foreach(ServerCardCtrl card in ServerCard.Instance.dic.Values)
		{
			// Each skill index is reset on the server card and on the GameCards entry with the
			// same id; that entry must exist and have at least as many skills, or the indexer
			// throws.
			for(int i = 0;i<card.skills.Length;i++)
			{
				card.skills[i].count = 0;
				GameCards.Instance.dic[card.id].skills[i].refCount = 0;
			}
			yield return 0;
		}
		yield return 0;
	}
	//重置签到
	public void SignReset()
	{
		ServerDailySign.Instance.ResetCount();
	}
	//重置自动聚
	public void AutoCatReset()
	{
		// Both the Game and Server lucky-cat instances are zeroed so that their counts agree.
		GameLuckyCat.Instance.nowBeckonCount = 0;
		GameLuckyCat.Instance.costBeckonCount = 0;
		GameLuckyCat.Instance.hasMiaoMiaoCount = 0;
		
		ServerLuckyCat.Instance.nowBeckonCount = 0;
		ServerLuckyCat.Instance.costBeckonCount = 0;
		ServerLuckyCat.Instance.hasMiaoMiaoCount = 0;
	}
	/********这里对应到gameclock中*********/
	public void BattleBuyCountReset()
	{
	
	}
	//聚财冷却
	public void CatCDTimeReset()
	{
		
	}
	//训练停止时间更新
	public void TrainStopTimeReset()
	{
		
	}
}
