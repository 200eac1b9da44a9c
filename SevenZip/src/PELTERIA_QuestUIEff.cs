/*
 * Shows eff while ServerQuest reports a finished quest. Start sets the initial state, and the
 * callback registered in Awake and removed in OnDestroy updates it on each change.
 */
using UnityEngine;

public class PELTERIA_QuestUIEff : MonoBehaviour {
	public GameObject eff;
	
	void Awake()
	{
		ServerQuest.Instance.haveFinishAchieveCallBack+=QuestIsFinishCallBack;
	}
	
	void OnDestroy()
	{
		ServerQuest.Instance.haveFinishAchieveCallBack-=QuestIsFinishCallBack;
	}
	
	void Start()
	{
		eff.SetActive(false);
		if(ServerQuest.Instance.isHaveFinish)
		{
			eff.SetActive(true);
		}
	}
	
	public void QuestIsFinishCallBack()
	{
		if(ServerQuest.Instance.isHaveFinish)
		{
			eff.SetActive(true);
		}
		else
		{
			eff.SetActive(false);
		}
	}
}
