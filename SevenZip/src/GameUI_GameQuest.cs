/*
 * Builds a quest list in which each main-quest reward, each achievement and the current main quest
 * gets a row cloned from one prefab under tableRoot. Rows are tracked in dic_Quest by quest id.
 * When ServerQuest reports a granted reward, the matching row can then be destroyed and the award
 * popup filled with the drops. Claims go out through QuestGetAward or FinishAchieveQuest and come
 * back through the two ServerQuest events hooked in Awake; a finished achievement is replaced by a
 * new row for the same achievement type. Closing unhooks those events before the object is
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameQuest : GameUI
{
    public static GameUI_GameQuest Ins;

    public UITable tableRoot;
    public GameObject Prefab_QuestChild;
    public GameObject Title_MainQuest;
    public GameObject Title_OtherQuest;

    public GameUI_Ctrl_QuestAward awardUI;

    #region 任务物品领取UI
    /// <summary>
    /// 界面上显示的任务物品，用字典管理他们
    /// </summary>
    private Dictionary<string, GameObject> dic_Quest;
    #endregion

    override public void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    override public void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        // Unhooking before Destroy keeps the ServerQuest singleton from calling the reward
        // handlers on a destroyed screen.
        UnitCallBack();
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    override public void Init()
    {
        base.Init();
        // The award popup starts hidden and is shown only by the two reward callbacks.
        awardUI.gameObject.SetActive(false);

        // InitMainQuestAwardUI must run first because it creates dic_Quest, which the next two
        // calls add to.
        InitMainQuestAwardUI();
        InitAchieveQuestUI();
        InitCurrentMainQuestUI();
    }

    override public void InitCallBack()
    {
        base.InitCallBack();
        ServerQuest.Instance.serverMainQuestAwardCallBack += QuestGetAwardCallBack;
        ServerQuest.Instance.serverAchieveQuestAwardCallBack += AchieveQuestAwardCallBack;
    }

    override public void UnitCallBack()
    {
        base.UnitCallBack();
        ServerQuest.Instance.serverMainQuestAwardCallBack -= QuestGetAwardCallBack;
        ServerQuest.Instance.serverAchieveQuestAwardCallBack -= AchieveQuestAwardCallBack;
    }

    public void Close()
    {
        CloseUI(GameUIType.NONE);
    }

    private void Awake()
    {
        Ins = this;
        Init();
        PlayerUIAnimation();
        InitCallBack();
    }

    #region 任务物品领取部分
    private void InitMainQuestAwardUI()
    {
        dic_Quest = new Dictionary<string, GameObject>();
        foreach (var item in ServerQuest.Instance.mainQuest_Award)
        {
            var quest_child = Instantiate(Prefab_QuestChild) as GameObject;
            // Zero local position and unit scale reset the clone under its new parent; tableRoot's
            // Reposition then lays the rows out.
            quest_child.transform.parent = tableRoot.transform;
            quest_child.transform.localPosition = Vector3.zero;
            quest_child.transform.localScale = Vector3.one;
            quest_child.GetComponent<GameUI_Ctrl_Quest>().InitMainQuest(item,true);
            quest_child.gameObject.SetActive(true);

            // Dictionary.Add throws on a repeated key, so a reward id may not also be used by an
            // achievement row or the current-quest row.
            dic_Quest.Add(item, quest_child);
        }
        tableRoot.Reposition();
    }

    private void InitCurrentMainQuestUI()
    {
        var quest_child = Instantiate(Prefab_QuestChild) as GameObject;
        quest_child.transform.parent = tableRoot.transform;
        quest_child.transform.localPosition = Vector3.zero;
        quest_child.transform.localScale = Vector3.one;
        // Unlike the reward rows, this row passes false as the second InitMainQuest argument.
        quest_child.GetComponent<GameUI_Ctrl_Quest>().InitMainQuest(MainQuestUICtrl.instance.questID,false);
        quest_child.gameObject.SetActive(true);

        dic_Quest.Add(MainQuestUICtrl.instance.questID, quest_child);
        tableRoot.Reposition();
    }

    public void QuestGetAward(string questId)
    {
        ServerQuest.Instance.AwardMainQuest(questId);        
    }

    public void QuestGetAwardCallBack(List<DropCtrl> drop, string questId)
    {
        // The indexer throws KeyNotFoundException if questId has no row. repositionNow asks the
        // table to lay out on a later update instead of at once.
        Destroy(dic_Quest[questId]);
        dic_Quest.Remove(questId);
        tableRoot.repositionNow = true;
        awardUI.Init(drop, questId);
        awardUI.gameObject.SetActive(true);
    }
    #endregion

    #region 成就任务领取部分

    private void InitAchieveQuestUI()
    {
        foreach (var item in ServerQuest.Instance.dic_Achieve.Keys)
        {
            var quest_child = Instantiate(Prefab_QuestChild) as GameObject;
            quest_child.transform.parent = tableRoot.transform;
            quest_child.transform.localScale = Vector3.one;
            quest_child.transform.localPosition = Vector3.zero;
            quest_child.GetComponent<GameUI_Ctrl_Quest>().InitAchieveQuest(ServerQuest.Instance.dic_Achieve[item].currentAchieve, ServerQuest.Instance.dic_Achieve[item].repeatCount);
            quest_child.gameObject.SetActive(true);

            dic_Quest.Add(ServerQuest.Instance.dic_Achieve[item].currentAchieve, quest_child);
        }
        tableRoot.Reposition();
    }

    public void FinishAchieveQuest(string questId)
    {
        ServerQuest.Instance.AwardAchieveQuest(questId);
    }

    public void AchieveQuestAwardCallBack(List<DropCtrl> drop, string finishID, AchieveType type)
    {
        Destroy(dic_Quest[finishID]);
        dic_Quest.Remove(finishID);
        tableRoot.Reposition();
        awardUI.Init(drop, finishID);
        awardUI.gameObject.SetActive(true);

        // Reads dic_Achieve for the same type again, so the new row shows whatever achievement and
        // repeat count that entry holds when this callback runs.
        InitNewAchieveQuestUI(type);
    }

    public void InitNewAchieveQuestUI(AchieveType type)
    {
        var quest_child = Instantiate(Prefab_QuestChild) as GameObject;
        quest_child.transform.parent = tableRoot.transform;
        quest_child.transform.localScale = Vector3.one;
        quest_child.transform.localPosition = Vector3.zero;
        quest_child.GetComponent<GameUI_Ctrl_Quest>().InitAchieveQuest(ServerQuest.Instance.dic_Achieve[type].currentAchieve, ServerQuest.Instance.dic_Achieve[type].repeatCount);
        quest_child.gameObject.SetActive(true);

        // Adding fails with an exception if the new achievement id already has a row.
        dic_Quest.Add(ServerQuest.Instance.dic_Achieve[type].currentAchieve, quest_child);
        tableRoot.repositionNow = true;
    }
    #endregion
}
