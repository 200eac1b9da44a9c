/*
 * Lists daily recharge rewards, runs a countdown and refreshes a row after a reward is claimed.
 * Start runs Init, which creates the row list before the first Update, and then subscribes to the
 * claim callback. Update builds rows one per frame from GameActivities.dailyChargeList.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_DailyCharge : GameUI 
{
	public UILabel leftTime;
	public UILabel info;

	public Vector3 startPos;
	public float offY;
	/// <summary>
	/// The next dailyChargeList index to build; one row is added per frame until it reaches the
	/// list count.
	/// </summary>
	public int nowInitIndex;
	List<GameUI_Ctrl_DailyCharge> lists;
	public GameObject baseCtrl ;
	public Transform table;
	
	void Start () 
	{
		Init ();
		InitCallBack ();
	}
	
	void Update () 
	{
		if(nowInitIndex < GameActivities.Instance.dailyChargeList.Count)
		{
			GameObject obj = (GameObject)Instantiate(baseCtrl) ;
			obj.SetActive(true) ;
			obj.transform.parent = table ;
			// Rows step by offY; for example, offY -80 puts index 2 at startPos plus (0, -160, 0).
			obj.transform.localPosition = startPos + new Vector3(0,offY,0) * nowInitIndex ;
			GameUI_Ctrl_DailyCharge ctrl = obj.GetComponent<GameUI_Ctrl_DailyCharge>() ;
			ctrl.dailyCharge = GameActivities.Instance.dailyChargeList[nowInitIndex] ;
			ctrl.index = nowInitIndex ;
			lists.Add(ctrl) ;
			ctrl.Init() ;
			nowInitIndex ++;
		}
	}
	
	public override void Init()
	{
		lists = new List<GameUI_Ctrl_DailyCharge>();
		// When the activity is unavailable, the countdown and info text stay unset, but rows are
		// still built.
		if(GameActivities.Instance.CanDailyCharge)
		{
			CheckTime();
			info.text = ServerActivities.Instance.dailyChargeData[0].info;
		}
	}
	void CheckTime()
	{
		System.TimeSpan ts = GameActivities.Instance.dailyChargeLeftTime;
		leftTime.text = ts.Days.ToString() + GameLanguage.EnDay + ts.Hours.ToString()+ GameLanguage.EnHour + ts.Minutes.ToString()+ GameLanguage.EnMin + ts.Seconds.ToString()+ GameLanguage.EnSec;
		// Reschedules itself every second; CloseUI stops it with CancelInvoke.
		Invoke("CheckTime",1f); 
	}
	
	public override void InitCallBack()
	{
		base.InitCallBack();
		GameActivities.Instance.gameDailyChargeCallBack+=GetDailyAwardCallBack;
	}
	
	public override void UnitCallBack()
	{
		GameActivities.Instance.gameDailyChargeCallBack-=GetDailyAwardCallBack;
	}
	
	public override void OpenUI(GameUIType _type)
	{
		base.OpenUI(_type);
	}
	
	public void ClickClose()
	{
		CloseUI(GameUIType.NONE);
		if(GameUI_TotalHuoDong.Ins!=null)
		{
			GameUI_TotalHuoDong.Ins.Close();
		}
	}
	
	public override void CloseUI(GameUIType type)
	{
		Close();
		CancelInvoke("CheckTime");
	}
	
	void Close()
	{
		Resources.UnloadUnusedAssets();
		Destroy(transform.gameObject);		
	}
	
	public void ClickGetAward(GameObject obj)
	{
		GameActivities.Instance.DailyCharge();
	}
	
	void GetDailyAwardCallBack(List<GetItemCtrl> list)
	{
		GameUI_MainManager.uiManager.OpenGetItem(list,transform);
		// Assumes haveGetCount was already raised for this claim; for example, a count of 3
		// refreshes lists[2], the third row.
		lists[GameActivities.Instance.haveGetCount-1].Init();
	}
}
