/*
 * Holds navigation state in static fields and turns quest targets into destinations for the
 * player. BeginNav looks up a city position by NPC id. For level quests, it uses the portal and
 * records isNavGuanQia and NavQuestName, and a zero position stops navigation. When PlayerNav
 * finishes, FinishNavWay opens the dialogue for NPC-talk quests. After a scene-change box closes,
 * flags set by MainQuestUICtrl or by exploration resume the pending navigation once.
 * CloseGuanQiaNav clears the level-navigation fields.
 */
using UnityEngine;

public class QuestNavCtrl : MonoBehaviour
{
    public static QuestNavCtrl instance;

    /// <summary>
    /// Set by MainQuestUICtrl when the player is sent back to the city, and cleared when it is
    /// consumed after the box closes.
    /// </summary>
    public static bool beginQuestNav = false;           //主线任务   开始前往NPC
    public static bool beginExploreNav = false;         //开始探索   开始前往探索
    public static bool isNavGuanQia = false;            //开始探索   开始前往固定关卡
    public static string NavQuestName = string.Empty;       //寻路任务名称
    public static bool FindClearBattle = false;       //寻路找到关卡跳入其他流程
    public static string findClearFieldId = string.Empty;
    private void Awake()
    {
        instance = this;

        // This handler removes itself on its first call, so it runs once per Awake. OnDestroy
        // removes only finishNavCallBack.
        GameUI_CallBack.Instance.sceneManagerCloseBoxOverCallBack += HandlesceneManagerCloseBoxOverCallBack;
        GameUI_CallBack.Instance.finishNavCallBack += FinishNavWay;

    }
    void HandlesceneManagerCloseBoxOverCallBack()
    {
        GameUI_CallBack.Instance.sceneManagerCloseBoxOverCallBack -= HandlesceneManagerCloseBoxOverCallBack;
        // Each flag is cleared before acting so that the pending navigation runs only once.
        if (beginQuestNav)
        {
            beginQuestNav = false;
            MainQuestUICtrl.instance.ClickMainQuest();
        }
        if (beginExploreNav)
        {
            beginExploreNav = false;
            BeginNavExplore();
        }
    }

    private void OnDestroy()
    {
        GameUI_CallBack.Instance.finishNavCallBack -= FinishNavWay;
    }

    /// <summary>
    /// 开始点击探索按钮进行寻路      选择最远的
    /// </summary>
    public void BeginNavExplore()
    {
        if (PELTERIA_SceneManager.CurrentSceneType == SceneManager.SCENE.City)
        {//当前在城市
            // Does nothing outside the city. "Pos_Explore" is the position key passed to
            // MainCityNavPos.
            Vector3 pos = MainCityNavPos.instance.GetPositionInCity("Pos_Explore");
            PlayerNav.Instance.SetDestination(pos, string.Empty, true);
        }
    }

    public void BeginNavExit()
    {//开始寻路走入传送门    只在从活动地图回城之后触发的
        if (PELTERIA_SceneManager.CurrentSceneType == SceneManager.SCENE.City)
        {//当前在城市     //走向传送门
            Vector3 pos = MainCityNavPos.instance.GetPositionInCity("portal");
            PlayerNav.Instance.SetDestination(pos, string.Empty, true);
        }
    }

    /// <summary>
    /// 开始任务寻路     根据传入的npcID查找对应的坐标并进行寻路
    /// </summary>
    /// <param name="NpcId"></param>
    public void BeginNav(string NpcId, string questId, bool isCity)
    {
        Vector3 pos;
        // When isCity is true, NpcId is the position key. Otherwise NpcId is ignored and the
        // portal is used.
        if (isCity)
        {//寻找城市NpcID
            pos = MainCityNavPos.instance.GetPositionInCity(NpcId);
        }
        else
        {//寻找活动ID
            isNavGuanQia = true;
            NavQuestName = questId;
            pos = MainCityNavPos.instance.GetPositionInCity("portal");
        }

        // A zero position is taken as a failed lookup, so no destination is set. The level fields
        // set above remain set.
        if (pos.Equals(Vector3.zero))
        {//没有找到NPC  不进行寻路
            return;
        }
        //开始寻路
        PlayerNav.Instance.SetDestination(pos, questId, true);
    }

    //完成寻路之后进入获取主线任务类型  流程处理
    public void FinishNavWay(string questid)
    {
        // Reads the current main quest rather than questid, so current_MainQuest must be non-null.
        // questid is only passed on to the dialogue.
        QuestCompleteType type = GameQuestData.Instance.current_MainQuest.getType;
        string id = GameQuestData.Instance.current_MainQuest.getValue[0];
        if (type == QuestCompleteType.NPCTALK)
        {
            DialogueControl.instance.InstanceUIObj();
            DialogueControl.instance.SetupDialogueData(id, questid, GameUI_CallBack.Instance.FinishDialuge);
        }
    }
    /// <summary>
    /// Static, so it can be called without an instance. It resets all four level-navigation fields
    /// together.
    /// </summary>
    public static void CloseGuanQiaNav()
    {//寻找固定关卡之后关闭
        NavQuestName = string.Empty;
        isNavGuanQia = false;
        FindClearBattle = false;
        findClearFieldId = string.Empty;
    }
}
