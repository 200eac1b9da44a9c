/*
 * Drives the main-quest button: it shows the current quest's icon and name, tracks progress, and
 * starts navigation when clicked. Awake subscribes four handlers to GameQuestData and
 * GameUI_CallBack events, and OnDestroy removes the same four. InitMainQuest stores questID,
 * questType and mTargetCount. UpDataCurrentCount compares progress with that target and reports
 * completion to ServerQuest, and a later finish event for the same quest hides the button.
 * ClickMainQuest sends NPC-talk quests to an NPC in the city and battle quests to the portal or a
 * level, through QuestNavCtrl and FieldMapCameraCtrl.
 */
using UnityEngine;
public class MainQuestUICtrl : MonoBehaviour
{
    /// <summary>
    /// Last awakened instance. QuestNavCtrl calls ClickMainQuest through it after a scene change.
    /// </summary>
    public static MainQuestUICtrl instance;
    public UISprite mMainQuestImage;                        // 主线任务图片
    public UILabel mMainQuestName;                          //主线任务名字
    public string questID = string.Empty;                   //当前任务的ID
    private int mNowCount = 0;                              // 已经进行的数量
    private int mTargetCount;                               // 目标数量
    /// <summary>
    /// True from InitMainQuest until completion. ClickMainQuest and CheckDialogueNpcId do nothing
    /// while it is false.
    /// </summary>
    public bool isNew = false;                              //是否有蹲主线任务
    public GameObject noobGuideEff;                         //新手引导小手的动效
    public QuestCompleteType questType;                     //当前任务类型
    public string BattleName = string.Empty;                //关卡名字
    /// <summary>
    /// Time.time of the last click that passed the one-second debounce.
    /// </summary>
    float subTime = 0;
    bool isShowEff = true;
    private void Awake()
    {
        instance = this;
        // The singletons must already exist here, and each handler is removed again in OnDestroy.
        GameUI_CallBack.Instance.chooseFirstPetOKCallBack += ChooseFirstPetCallBack;
        GameQuestData.Instance.gameQuestFinishOKCallBack += HandlegameQuestFinishOKCallBack;
        GameQuestData.Instance.gameQuestMainQuestChangeCallBack += HandlegameQuestMainQuestChangeCallBack;
        GameUI_CallBack.Instance.finishTalkCallBack += HandlefinishTalkCallBack;



    }

    private void HandlegameQuestMainQuestChangeCallBack(GameQuestCtrl quest)
    {

        InitMainQuest(quest.id, quest);
    }

    void HandlefinishTalkCallBack(string finishQuestId)
    {
        // A finished talk for the displayed quest counts as one. NPC-talk quests have a target of
        // 1, so this completes them.
        if (finishQuestId.Equals(questID))
        {
            UpDataCurrentCount(1);
        }
    }

    private void HandlegameQuestFinishOKCallBack(string finishQuestId)
    {
        // Finishing "Rw10001" opens pet selection instead of the usual finish call.
        // ChooseFirstPetCallBack then continues the guide by clicking the quest.
        if (finishQuestId == "Rw10001")
        {
            //宠物选择界面
            GameUI_Con_SelectPet.Ins.InstanceUIObj();
            GameUI_GameSelectPet.Ins.OpenUI(GameUIType.NONE);
        }
        else
        {
            GameUI_CallBack.Instance.FinishMainQuest(finishQuestId);
        }
        // The button is hidden only when the finished quest is the one displayed.
        if (finishQuestId.Equals(questID))
        {
            isNew = false;
            mMainQuestName.transform.parent.GetComponent<BoxCollider>().enabled = false;
            mMainQuestName.gameObject.SetActive(false);
            noobGuideEff.SetActive(false);
        }
    }
    private void OnDestroy()
    {
        GameUI_CallBack.Instance.chooseFirstPetOKCallBack -= ChooseFirstPetCallBack;
        GameQuestData.Instance.gameQuestFinishOKCallBack -= HandlegameQuestFinishOKCallBack;
        GameQuestData.Instance.gameQuestMainQuestChangeCallBack -= HandlegameQuestMainQuestChangeCallBack;
        GameUI_CallBack.Instance.finishTalkCallBack -= HandlefinishTalkCallBack;
    }
    private void Start()
    {
        // With no main quest, the button's collider, label and hand effect are turned off so that
        // nothing can be clicked.
        if (GameQuestData.Instance.current_MainQuest != null)
        {
            InitMainQuest(GameQuestData.Instance.current_MainQuest.id, GameQuestData.Instance.current_MainQuest);
        }
        else
        {
            mMainQuestName.transform.parent.GetComponent<BoxCollider>().enabled = false;
            mMainQuestName.gameObject.SetActive(false);
            noobGuideEff.SetActive(false);
        }

        // questID is still empty when no quest was set, so this is false. If "Rw10002" is current
        // and LoginCtrl.PetSetting is false, pet selection opens again.
        if (questID.Equals("Rw10002"))
        {
            if (!LoginCtrl.PetSetting)
            {
                //宠物选择界面
                GameUI_Con_SelectPet.Ins.InstanceUIObj();
                GameUI_GameSelectPet.Ins.OpenUI(GameUIType.NONE);
            }
        }
    }
    /// <summary>
    /// Repeats the steps of Start to refresh the button after the quest data changes elsewhere.
    /// </summary>
    public void ResetMainQuest()
    {
        if (GameQuestData.Instance.current_MainQuest != null)
        {
            InitMainQuest(GameQuestData.Instance.current_MainQuest.id, GameQuestData.Instance.current_MainQuest);
        }
        else
        {
            mMainQuestName.transform.parent.GetComponent<BoxCollider>().enabled = false;
            mMainQuestName.gameObject.SetActive(false);
            noobGuideEff.SetActive(false);
        }

        if (questID.Equals("Rw10002"))
        {
            if (!LoginCtrl.PetSetting)
            {
                //宠物选择界面
                GameUI_Con_SelectPet.Ins.InstanceUIObj();
                GameUI_GameSelectPet.Ins.OpenUI(GameUIType.NONE);
            }
        }
    }
    //初始化主线任务界面
    public void InitMainQuest(string questId, GameQuestCtrl quest)
    {
        // quest must not be null, because its type is read right away.
        isNew = true;
        questID = questId;//设置相关引导类ID
        questType = quest.getType;//设置任务类型

        // Only these two types set the icon, target and BattleName. For any other type, the
        // previous quest's values remain.
        if (questType == QuestCompleteType.ZHANSHENGGUANQIA)
        {//无尽战斗
            mMainQuestImage.spriteName = "Icon_XueZhan";
            mTargetCount = quest.repeatCount;
            // Needs at least one element in getValue.
            BattleName = quest.getValue[0];
        }
        else if (questType == QuestCompleteType.NPCTALK)
        {//NPC对话
            mMainQuestImage.spriteName = "Icon_ChongWu";
            mTargetCount = 1;
            BattleName = string.Empty;
        }
        mMainQuestName.text = quest.name;
        mMainQuestName.gameObject.SetActive(true);
        mMainQuestName.transform.parent.GetComponent<BoxCollider>().enabled = true;
        noobGuideEff.SetActive(true);
    }

    //点击主线任务
    public void ClickMainQuest()
    {
        // Clicks within one second of the last accepted click are ignored. For example, a click at
        // 10.2 after one at 9.5 gives 0.7 and returns. subTime is updated before the isNew check,
        // so even a click that does nothing restarts the window.
        if (Time.time - subTime < 1.0f)
        {
            return;
        }
        subTime = Time.time;
        if (!isNew)
        {
            return;
        }
        //有些是地图引导 有些是城市引导
        if (questType == QuestCompleteType.NPCTALK)
        {
            if (GameUI_MainManager.uiManager != null)
            {
                GameUI_MainManager.CloseAllUI();
                GameUI_MainManager.uiManager.CloseMainMenuUI(GameUIType.NONE);
            }
            // In the city, it looks up the quest's dialog and navigates to the first line whose
            // npcId is not "0". If there is none, BeginNav receives an empty id.
            if (PELTERIA_SceneManager.CurrentSceneType == SceneManager.SCENE.City)
            {//当前在城市
                string id = ClientQuestData.Instance.GetQuestById(questID).finishValue[0];
                ClientDialogCtrl[] mDialog = ClientDialogData.Instance.GetDialogById(id);
                string npcId = string.Empty;
                foreach (var item in mDialog)
                {//去第一个有NPC的位置
                    if (!item.npcId.Equals("0"))
                    {
                        npcId = item.npcId;
                        break;
                    }
                }
                QuestNavCtrl.instance.BeginNav(npcId, questID, true);

            }
            else
            {
                // Outside the city, beginQuestNav makes QuestNavCtrl call ClickMainQuest again
                // once the scene-change box closes after returning to the city.
                FieldMapCameraCtrl.instance.NavGoToCity();
                QuestNavCtrl.beginQuestNav = true;
                //等待回城之后在寻路
            }
        }
        else
        {
            // For battle quests in the city, BeginNav with isCity false walks to the portal. In
            // the field, it heads to the level named by getValue[0] unless quest navigation is
            // already running.
            if (PELTERIA_SceneManager.CurrentSceneType == SceneManager.SCENE.City)
            {//当前在城市
                if (GameUI_MainManager.uiManager != null)
                {
                    GameUI_MainManager.CloseAllUI();
                    GameUI_MainManager.uiManager.CloseMainMenuUI(GameUIType.NONE);
                }
                QuestNavCtrl.instance.BeginNav(string.Empty, questID, false);
            }
            else
            {
                if (!FieldMapCameraCtrl.instance.isQuestNav)
                {
                    FieldMapCameraCtrl.instance.NavGoToGuanQia(GameQuestData.Instance.current_MainQuest.getValue[0]);
                }
            }
        }
    }

    /// <summary>
    /// 更新任务完成度
    /// </summary>
    /// <param name="nowCount">当前完成情况</param>
    public void UpDataCurrentCount(int nowCount)
    {
        //肯定是主线相关任务才有效
        mNowCount = nowCount;
        // nowCount replaces the count rather than adding to it, so with a target of 3, passing 3
        // finishes the quest. isNew is cleared first so further clicks stop.
        if (mNowCount >= mTargetCount)
        {
            //完成任务
            isNew = false;
            ServerQuest.Instance.QuestFinish(questID);
        }
    }


    #region 界面外功能

    /// <summary>
    /// Dialogue 对话通知引导UI   查看是否是传入的引导对话
    /// </summary>
    /// <param name="npcid"></param>
    /// <returns></returns>
    public bool CheckDialogueNpcId(string npcid)
    {
        GameQuestCtrl quest = GameQuestData.Instance.current_MainQuest;
        if (quest == null)
        {//没有新手任务则退出
            return false;
        }
        if (isNew == false)
        {//任务不可以引导了
            return false;
        }
        // Only NPC-talk quests can be taken over by a dialogue here.
        if (quest.getType != QuestCompleteType.NPCTALK)
        {//不是对话类型
            return false;
        }

        string id = quest.getValue[0];
        ClientDialogCtrl[] mDialog = ClientDialogData.Instance.GetDialogById(id);
        bool ret = false;
        // Opens the dialogue for the first line whose npcId matches. Returning true tells the
        // caller that this dialogue has handled the NPC.
        foreach (var item in mDialog)
        {
            if (item.npcId.Equals(npcid))
            {
                ret = true;
                DialogueControl.instance.InstanceUIObj();
                DialogueControl.instance.SetupDialogueData(id, questID, GameUI_CallBack.Instance.FinishDialuge);
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// 引导关闭各种特效(如关闭小手)
    /// </summary>
    /// <param name="isShow">是否关闭引导效果</param>
    public void CloseAndOpenNoobEff(bool isShow)
    {
        // isShow is passed straight to SetActive, so true shows the hand effect and false hides
        // it.
        if (isShowEff)
        {
            noobGuideEff.gameObject.SetActive(isShow);
        }
        else
        {
            return;
        }
    }

    //引导中选择宠物之后的回调
    public void ChooseFirstPetCallBack(string insID)
    {
        // Continues the guide after the first pet is chosen by acting as a click on the quest
        // button.
        ClickMainQuest();
    }
    //前往关卡
    private void NavGuanQia(string questID)
    {
        // Uses the same routing as the battle branch of ClickMainQuest, without closing menus.
        if (PELTERIA_SceneManager.CurrentSceneType == SceneManager.SCENE.City)
        {//当前在城市
            QuestNavCtrl.instance.BeginNav(string.Empty, questID, false);
        }
        else
        {
            if (!FieldMapCameraCtrl.instance.isQuestNav)
            {
                FieldMapCameraCtrl.instance.NavGoToGuanQia(GameQuestData.Instance.current_MainQuest.getValue[0]);
            }
        }

    }
    #endregion

}
