/*
 * Fills one daily-quest row from a ClientDailyQuestCtrl with its description, progress and point
 * reward. It shows either a go button, whose click passes the stored quest type to
 * GameUI_DailyQuest.Ins.GoSkip, or a finished marker.
 */
using UnityEngine;

public class GameUI_Ctrl_DailyQuest : MonoBehaviour {

	public UILabel label_QuestDesc;
	public UILabel label_progress;
	public UILabel label_CanGetPoint;
	public GameObject bt_Go;
	public GameObject bt_Finish;
	public int index;
	eDailyQuestType questType;


	public void InitData(ClientDailyQuestCtrl ctrl,int currentCount,eDailyQuestType type){
		questType=type;
		label_QuestDesc.text=ctrl.intro;
		label_progress.text=currentCount.ToString()+"/"+ctrl.count.ToString();
		label_CanGetPoint.text=ctrl.point.ToString();
		// Once the target is reached, the progress text is clamped: 7 done against a target of 5
		// reads "5/5", not "7/5".
		if (currentCount>=ctrl.count) {
			bt_Go.SetActive(false);
			bt_Finish.SetActive(true);
			label_progress.text=ctrl.count.ToString()+"/"+ctrl.count.ToString();
		}else{
			bt_Go.SetActive(true);
			bt_Finish.SetActive(false);
		}

	}

	public void ClickGoSkip(){
		GameUI_DailyQuest.Ins.GoSkip(questType);
	}
}
