/*
 * Keeps the client's quest and achievement state and turns server replies into events. Each
 * request goes through ServerHelper with a handler defined here. Handlers run drops through
 * ServerDrops and GameDrop, update mainQuest_Award or dic_Achieve, and raise events. isHaveFinish
 * is set whenever a tracked achievement's repeatCount reaches the first finishValue of its quest
 * config. dic_Achieve is keyed by the config's finishType, so it holds one entry per achievement
 * type, and InitData must run first so that ClearData has created the containers.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerQuest  
{
    #region Static Methods

    private static ServerQuest instance;
    private ServerQuest()
    {
    
    }
    public static ServerQuest Instance 
    {
        get
        {
            if (instance == null)
                instance = new ServerQuest();
            return instance;
        }
    }

    #endregion

    // key questId value ServerCurrentQuestCtrl
    public Dictionary<string, ServerCurrentQuestCtrl> current_quest;

    /// <summary>
    /// Nothing here reads or writes this field.
    /// </summary>
    public ServerCurrentQuestCtrl current_MainQuest;

    /// <summary>
    /// Quest ids whose completion produced a drop still to be claimed. QuestFinishHandler adds to
    /// it and GetMainQuestAwardHandler removes from it.
    /// </summary>
    public List<string> mainQuest_Award;

    public Dictionary<AchieveType, ServerAchieveAward> dic_Achieve;

    public bool isHaveFinish;

    /// <summary>
    /// ClearData runs first and empties the award list and the achievements, but not isHaveFinish,
    /// so a true value from before survives a re-init. Dictionary.Add throws if two entries share a
    /// finishType. The target is the first finishValue parsed as a float and truncated, so "10.0"
    /// gives 10, and a repeatCount of 12 then counts as finished.
    /// </summary>
    public void InitData(Dictionary<string, ServerCurrentQuestCtrl> Dic_quest, string[] awardList, ServerAchieveAward[] achieveAward) 
    {
        ClearData();
        current_quest = Dic_quest;
        if (achieveAward != null)
        {

            foreach (ServerAchieveAward beans in achieveAward)
            {

                ClientQuestCtrl data = ClientQuestData.Instance.GetQuestById(beans.currentAchieve);

                dic_Achieve.Add((AchieveType)data.finishType, beans);

                if (beans.repeatCount >= (int)float.Parse(data.finishValue[0]))
                {
                    isHaveFinish = true;
                }
            }
        }
    }

    /// <summary>
    /// The existing containers are emptied rather than replaced, so other holders of these
    /// references also see them cleared.
    /// </summary>
    public void ClearData() 
    {
        if (mainQuest_Award != null)
        {
            mainQuest_Award.Clear();
        }
        else 
        {
            mainQuest_Award = new List<string>();
        }
        if (dic_Achieve != null)
        {
            dic_Achieve.Clear();
        }
        else 
        {
            dic_Achieve = new Dictionary<AchieveType, ServerAchieveAward>();
        }
    }
    #region Finish QuestCallBack
    public delegate void ServerQuestFinishCallBack(string questId, QuestFinishFeedBack quest);
    public event ServerQuestFinishCallBack serverQuestFinishCallBack;

    public void QuestFinish(string questId)
    {
        ServerHelper.Instance.FinishDialogueQuest(questId, new ResponseHandler(QuestFinishHandler));
    }

    /// <summary>
    /// Error replies are dropped silently. The finish event fires before any notifications are
    /// handled, so its listeners run before the finish, new-quest and dungeon notices are
    /// processed.
    /// </summary>
    public void QuestFinishHandler(Response res)
    {
        if (res.errorMsg != GameErrorType.NO_ERROR)
            return;
        QuestFinishFeedBack questFeedBackCtrl = JsonUtil.DeserializeObject<QuestFinishFeedBack>(res.value);

        if (questFeedBackCtrl.wasDroped)
        {
            mainQuest_Award.Add(questFeedBackCtrl.finishQuest);
        }

        if (serverQuestFinishCallBack != null) 
        {
            serverQuestFinishCallBack(questFeedBackCtrl.finishQuest, questFeedBackCtrl);
        }
        if (questFeedBackCtrl.notify != null)
        {
            CheckFinishQuest(questFeedBackCtrl.notify.finish_quest_notify);

            CheckNewQuest(questFeedBackCtrl.notify.add_quest_notify);

            ServerBattle.Instance.CheckBattle(questFeedBackCtrl.notify.dungeon_allow);
        }

    }

    public delegate void ServerAddQuestCallBack(List<string> list);
    public event ServerAddQuestCallBack serverAddQuestCallBack;
    //add quest notify
    public void CheckNewQuest(Dictionary<string, ServerCurrentQuestCtrl> _add_quest_notify)
    {
        if (_add_quest_notify == null || _add_quest_notify.Count < 1)
        {
            return;
        }

        List<string> allKeys = new List<string>();
        foreach (string k in _add_quest_notify.Keys)
        {
            allKeys.Add(k);
        }
        if (serverAddQuestCallBack != null)
        {
            if (allKeys.Count != 0)
            {
                serverAddQuestCallBack(allKeys);
            }
        }
    }

    public delegate void ServerCheckFinishQuestCallBack(string[] list);
    public event ServerCheckFinishQuestCallBack serverCheckFinishQuestCallBack;
    //check finish quest
    public void CheckFinishQuest(string[] finishQuest)
    {
        if ((finishQuest == null) || finishQuest.Length < 1)
        {
            return;
        }
        if (serverCheckFinishQuestCallBack != null)
        {
            serverCheckFinishQuestCallBack(finishQuest);
        }
    }

    /// <summary>
    /// Set by AwardMainQuest and cleared by the first read of GetAwardState, so one request reports
    /// true exactly once.
    /// </summary>
    bool isGetAward;
    public bool GetAwardState 
    {
        get 
        {   
            bool state = isGetAward;
            isGetAward = false;
            return state;
        }
    }
    #endregion

    #region 成就任务
    public delegate void ServerMainQuestAwardCallBack(List<DropCtrl> drop, string questId);
    public event ServerMainQuestAwardCallBack serverMainQuestAwardCallBack;

    public void AwardMainQuest(string questId)
    {
        ServerHelper.Instance.GetMainQuestAward(questId, new ResponseHandler(GetMainQuestAwardHandler));
        isGetAward = true;
	}

	/// <summary>
	/// args[0] is the quest id sent with the request. Errors are ignored. Drops are converted by
	/// ServerDrops and then applied through GameDrop before the event fires.
	/// </summary>
	public void GetMainQuestAwardHandler(Response res)
    {
        GameErrorType error = res.errorMsg;
        if (error == GameErrorType.NO_ERROR)
        {
            mainQuest_Award.Remove((string)(res.args[0]));
            List<DropCtrl> drop = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
            //检查掉落
            List<GameDropCtrl> g = ServerDrops.Instance.CheckDrop(drop);
            GameDrop.Instance.CheckDrop(g);
            if (serverMainQuestAwardCallBack != null) 
            {
                serverMainQuestAwardCallBack(drop, (string)res.args[0]);
            }
        }
        else
        {
        }
    }

    public void AwardAchieveQuest(string questId)
    {
        ServerHelper.Instance.GetAchieveQuestAward(questId, new ResponseHandler(GetAchieveQuestAwardHandler));
    }

    /// <summary>
    /// isHaveFinish is cleared for all types but rechecked only for this one. When nextId is empty
    /// the chain is over: the type is dropped from dic_Achieve and the main-quest award event is
    /// raised. Otherwise the entry moves on to nextId, the achievement event is raised, and the
    /// kept repeatCount is tested against the next target. For example, 15 against a target of 20
    /// leaves the flag false.
    /// </summary>
    public void GetAchieveQuestAwardHandler(Response res)
    {
        GameErrorType error = res.errorMsg;
        if (error == GameErrorType.NO_ERROR)
        {
            List<DropCtrl> drop = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
            //检查掉落
            List<GameDropCtrl> g = ServerDrops.Instance.CheckDrop(drop);
            GameDrop.Instance.CheckDrop(g);
            //获取新一轮的成就配置
            ClientQuestCtrl current = ClientQuestData.Instance.GetQuestById((string)(res.args[0]));

            isHaveFinish = false;

            if (current.nextId.Equals(string.Empty))
            {
                dic_Achieve.Remove((AchieveType)current.finishType);

                if (serverMainQuestAwardCallBack != null) 
                {
                    serverMainQuestAwardCallBack(drop, (string)res.args[0]);
                }
            }
            else
            {
                dic_Achieve[(AchieveType)current.finishType].currentAchieve = current.nextId;
                if (serverAchieveQuestAwardCallBack != null) 
                {
                    serverAchieveQuestAwardCallBack(drop, (string)res.args[0], (AchieveType)current.finishType);
                }

                ClientQuestCtrl next = ClientQuestData.Instance.GetQuestById(current.nextId);
                if (dic_Achieve[(AchieveType)current.finishType].repeatCount >= (int)float.Parse(next.finishValue[0]))
                {
                    isHaveFinish = true;
                }
            }

            if (haveFinishAchieveCallBack != null)
            {
                haveFinishAchieveCallBack();
            }
        }
        else
        {

        }
    }

    public delegate void ServerAchieveQuestAwardCallBack(List<DropCtrl> drop, string FinishId, AchieveType newIdType);
    public event ServerAchieveQuestAwardCallBack serverAchieveQuestAwardCallBack;

    /// <summary>
    /// Only types already tracked and counts above zero are applied. The flag is set when the
    /// target is reached but never cleared here. The event fires after every applied count, even
    /// when the target is not met.
    /// </summary>
    public void AchieveUpDate(AchieveType type, int reapetCount)
    {
        if (dic_Achieve.ContainsKey(type))
        {
            if (reapetCount > 0)
            {
                dic_Achieve[type].repeatCount = reapetCount;

                if (reapetCount >= (int)float.Parse(ClientQuestData.Instance.GetQuestById(dic_Achieve[type].currentAchieve).finishValue[0]))
                {
                    isHaveFinish = true;
                }

                if (haveFinishAchieveCallBack != null)
                {
                    haveFinishAchieveCallBack();
                }
            }
        }
    }

    public delegate void HaveFinishAchieveCallBack();
    public event HaveFinishAchieveCallBack haveFinishAchieveCallBack;

    //用于添加非永久任务
    public void LevelUpAndUpdateAchieve()
    {
        ServerHelper.Instance.LevelUpAndUpDateAchieve(new ResponseHandler(LevelUpAndUpDateAchieveHandler));
    }

    /// <summary>
    /// Called through ServerPlayer on a level change. A repeatCount below zero means nothing new is
    /// added. Otherwise the achievement is added under its finishType, and Dictionary.Add throws if
    /// that type is already tracked.
    /// </summary>
    public void LevelUpAndUpDateAchieveHandler(Response res)
    {
        GameErrorType error = res.errorMsg;
        if (error == GameErrorType.NO_ERROR)
        {
            ServerAchieveAward serverAchieveAward = JsonUtil.DeserializeObject<ServerAchieveAward>(res.value); ;
            if (serverAchieveAward.repeatCount >= 0)
            {
                ClientQuestCtrl data = ClientQuestData.Instance.GetQuestById(serverAchieveAward.currentAchieve);

                dic_Achieve.Add((AchieveType)data.finishType, serverAchieveAward);

                if (serverAchieveAward.repeatCount >= (int)float.Parse(data.finishValue[0]))
                {
                    isHaveFinish = true;
                }

                if (haveFinishAchieveCallBack != null)
                {
                    haveFinishAchieveCallBack();
                }
            }
        }
        else
        {

        }
    }


    #endregion

    #region  每日任务

    public delegate void DailyQuestRefreshDataCallBack(ServerDailyQuestDataCtrl data);
    public event DailyQuestRefreshDataCallBack dailyQuestRefreshDataCallBack;

    //请求每日任务刷新数据
    public void DailyQuestRefreshData() 
    {
        ServerHelper.Instance.DailyQuestRefreshData(new ResponseHandler(DailyQuestRefreshDataHandler));
    }

    /// <summary>
    /// errorMsg is not checked, so the callback receives whatever res.value deserialises to.
    /// </summary>
    public void DailyQuestRefreshDataHandler(Response res) 
    {
        ServerDailyQuestDataCtrl back = JsonUtil.DeserializeObject<ServerDailyQuestDataCtrl>(res.value);
        if (dailyQuestRefreshDataCallBack != null)
            dailyQuestRefreshDataCallBack(back);
    }

    public delegate void GetAwardDailyQuestCallBack(List<GetItemCtrl> ctrl, string awardId);
    public event GetAwardDailyQuestCallBack getAwardDailyQuestCallBack;
    //领取每日任务奖励
    public void GetAwardDailyQuest(string awardId) 
    {
        ServerHelper.Instance.GetDailyQuestAward(awardId, new ResponseHandler(GetAwardDailyQuestHandler));
    }

    /// <summary>
    /// Error replies are dropped silently. Drops are applied through GameDrop before listeners get
    /// the display list built from them, together with the award id from args[0].
    /// </summary>
    public void GetAwardDailyQuestHandler(Response res) 
    {
        if (res.errorMsg != GameErrorType.NO_ERROR)
            return;
        List<DropCtrl> drop = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> g = ServerDrops.Instance.CheckDrop(drop);
        GameDrop.Instance.CheckDrop(g);

        if (getAwardDailyQuestCallBack != null) 
        {
            getAwardDailyQuestCallBack(GameTools.GetShowList(g), (string)res.args[0]);
        }
    }
    #endregion
}
