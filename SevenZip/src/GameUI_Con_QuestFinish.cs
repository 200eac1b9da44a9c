/*
 * Shows main-quest rewards. On Awake it subscribes to the award callback and requests the first
 * pending award, and each callback opens the finish UI and hands it the drops and quest id.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Con_QuestFinish : GameUIConbase
{

    public static GameUI_Con_QuestFinish Ins;
    void Awake()
    {
        Ins = this;
        ServerQuest.Instance.serverMainQuestAwardCallBack += MainQuestAwardCallBack;
        // The subscription comes before the request so that a reply raised during the request is
        // still received.
        CheckMainQuestRewardList();
    }

    void OnDestroy()
    {
        ServerQuest.Instance.serverMainQuestAwardCallBack -= MainQuestAwardCallBack;
    }
    private GameObject tempObj;
    /// <summary>
    /// Always adds the blocking panel at z 5, and skips the InitObj and InitData hooks and the
    /// uiList registration.
    /// </summary>
    public override GameObject InstanceUIObj()
    {
        tempObj = (GameObject)GameObject.Instantiate((GameObject)Resources.Load(this.uiObjName));
        tempObj.transform.parent = this.gameObject.transform;
        tempObj.transform.localPosition = Vector3.zero;
        tempObj.transform.localRotation = Quaternion.identity;
        tempObj.transform.localScale = new Vector3(1, 1, 1);
        tempObj.SetActive(true);

        GameObject panel = (GameObject)GameObject.Instantiate((GameObject)Resources.Load("GameUIPrefab/HidePanel"));
        panel.transform.parent = tempObj.transform.GetChild(0).transform;//屏蔽panel的位置应该是这个UI界面最底下的bg上
        panel.transform.localPosition = new Vector3(0, 0, 5);//这样能能保证比背景ui界面至少高1层
        panel.transform.localRotation = Quaternion.identity;
        panel.transform.localScale = new Vector3(3000, 3000, 1);


        return tempObj;

    }

    public void MainQuestAwardCallBack(List<DropCtrl> drop, string questId)
    {
        InstanceUIObj();
        GameUI_GameQuestFinish.Ins.InitDropUI(drop, questId);
    }
    public void CheckMainQuestRewardList()
    {
        if (ServerQuest.Instance.mainQuest_Award.Count != 0)
        {
            // Only the first pending award is requested here.
            ServerQuest.Instance.AwardMainQuest(ServerQuest.Instance.mainQuest_Award[0]);
        }
    }
}
