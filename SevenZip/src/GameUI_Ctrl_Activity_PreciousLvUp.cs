/*
 * Runs a stone combine activity panel. Awake fills in the description and starts a one-second
 * countdown, then Update builds one reward row per frame from GameActivities' stoneCombineList and
 * stacks the rows at a fixed vertical step. A claimable row stores its index in NowGetIndex, and
 * GetRewardCallBack uses that index to refresh the row after showing the received items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_Activity_PreciousLvUp : GameUI
{
	public static GameUI_Ctrl_Activity_PreciousLvUp Instance;

	public UILabel mTime;

	public UILabel mInfo;

	public Vector3 startPos;

	public float offY;

	/// <summary>
	/// Number of rows already built; Update advances it by one per frame until it reaches the list
	/// count.
	/// </summary>
	public int nowInitIndex;

	public GameObject baseItem;

	public Transform table;

	private List<GameUI_Ctrl_Activity_PreciousLvUpItem> mItemList = new List<GameUI_Ctrl_Activity_PreciousLvUpItem>();

	/// <summary>
	/// Set by a row's GetReward when that row is claimable, and read by GetRewardCallBack.
	/// </summary>
	public int NowGetIndex;

	private void Awake()
	{
		// Init runs before Instance is assigned, so nothing reached from Init can use Instance.
		Init();
		Instance = this;
	}

	public override void Init()
	{
		InitCallBack();
		InitGameData();
	}

	public override void InitCallBack()
	{
	}

	public override void UnitCallBack()
	{
	}

	public override void CloseUI(GameUIType type)
	{
		base.CloseUI(type);
		// Stops the self-rescheduling CheckTime before the object is destroyed.
		CancelInvoke("CheckTime");
		Close();
	}

	private void Close()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void InitGameData()
	{
		// Resets the row list; Update fills it in later.
		mItemList = new List<GameUI_Ctrl_Activity_PreciousLvUpItem>();
		mInfo.text = GameActivities.Instance.stoneCombineInfo;
		CheckTime();
	}

	private void CheckTime()
	{
		TimeSpan stoneCombineLeftTime = GameActivities.Instance.stoneCombineLeftTime;
		mTime.text = stoneCombineLeftTime.Days + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_38) + stoneCombineLeftTime.Hours + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_39) + stoneCombineLeftTime.Minutes + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_40) + stoneCombineLeftTime.Seconds + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_41);
		Invoke("CheckTime", 1f);
	}

	public void ClickClose()
	{
		CloseUI(GameUIType.NONE);
		if (GameUI_TotalHuoDong.Ins != null)
		{
			GameUI_TotalHuoDong.Ins.Close();
		}
	}

	private void Update()
	{
		if (nowInitIndex < GameActivities.Instance.stoneCombineList.Count)
		{
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate(baseItem);
			obj.SetActive(true);
			obj.transform.parent = table;
			// Example: with offY -100, row 2 sits 200 units below startPos.
			obj.transform.localPosition = startPos + new Vector3(0f, offY, 0f) * nowInitIndex;
			GameUI_Ctrl_Activity_PreciousLvUpItem item = obj.GetComponent<GameUI_Ctrl_Activity_PreciousLvUpItem>();
			mItemList.Add(item);
			item.mIndex = nowInitIndex;
			item.Init(GameActivities.Instance.stoneCombineList[nowInitIndex]);
			nowInitIndex++;
		}
	}

	public void GetRewardCallBack(List<GetItemCtrl> list)
	{
		GameUI_MainManager.uiManager.OpenGetItem(list, base.transform);
		// Relies on NowGetIndex pointing to a row that Update has already built.
		mItemList[NowGetIndex].HaveGet(GameActivities.Instance.stoneCombineList[NowGetIndex]);
	}
}
