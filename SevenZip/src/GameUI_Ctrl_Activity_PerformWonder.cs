/*
 * Lists the reward rows from GameActivities.Instance.stoneList and shows a countdown that updates
 * every second. Awake subscribes GetRewardCallBack and fills the labels, and Update then builds
 * one row per frame. When a row's GetReward sends a request, it stores its index in NowGetIndex.
 * The OK callback then opens the get-item panel and redraws that row from the stoneList entry at
 * the same index.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_Activity_PerformWonder : GameUI
{
    public static GameUI_Ctrl_Activity_PerformWonder Instance = null;
    private List<GameUI_Ctrl_Activity_PerformWonderItem> mItemList = new List<GameUI_Ctrl_Activity_PerformWonderItem>();
    public UILabel mTime;
    public UILabel mInfo;
    public UILabel mCount;

    public Vector3 startPos;
    public float offY;
    /// <summary>
    /// Number of rows built so far, which is also the next index into stoneList.
    /// </summary>
    public int nowInitIndex = 0;
    public GameObject baseItem;
    public Transform table;

    /// <summary>
    /// Written by a row when it requests its reward, so GetRewardCallBack knows which row to
    /// redraw.
    /// </summary>
    public int NowGetIndex;

    void Awake()
    {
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
        // UnitCallBack removes this same handler from the event.
        GameActivities.Instance.gameStoneGoldOKCallBack += GetRewardCallBack;
    }

    public override void UnitCallBack()
    {
        GameActivities.Instance.gameStoneGoldOKCallBack -= GetRewardCallBack;
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);

        // Stops the countdown's self-rescheduling Invoke chain before the object is destroyed.
        CancelInvoke("CheckTime");

        Close();
    }

    void Close()
    {
        Destroy(this.gameObject);
    }

    private void InitGameData()
    {
        mItemList = new List<GameUI_Ctrl_Activity_PerformWonderItem>();
        mInfo.text = GameActivities.Instance.stoneInfo;
        // Example: a stoneCount of 3 shows "3 times".
        mCount.text = GameActivities.Instance.stoneCount.ToString() +" times";
        CheckTime();
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);

        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    void CheckTime()
    {
        System.TimeSpan leftTime = GameActivities.Instance.stoneLeftTime;
        // Example: 1 day, 2 hours, 3 minutes and 4 seconds prints 1, 2, 3 and 4, each followed by
        // its GameLanguage unit string.
        mTime.text = leftTime.Days.ToString() + GameLanguage.EnDay + leftTime.Hours.ToString() + GameLanguage.EnHour + leftTime.Minutes.ToString() + GameLanguage.EnMin + leftTime.Seconds.ToString() + GameLanguage.EnSec;
        // Schedules itself again one second later, so a single call keeps the label ticking until
        // CancelInvoke.
        Invoke("CheckTime", 1);
    }

    void Update()
    {
        // Builds at most one row per frame, so a long list is spread over several frames instead
        // of one.
        if (nowInitIndex < GameActivities.Instance.stoneList.Count)
        {
            GameObject nowObj = (GameObject)Instantiate(baseItem);
            nowObj.SetActive(true);
            nowObj.transform.parent = table;
            // Rows stack at fixed steps of offY. Example: with offY -80, row 3 sits at startPos.y
            // - 240 inside table.
            nowObj.transform.localPosition = startPos + new Vector3(0, offY, 0) * nowInitIndex;
            GameUI_Ctrl_Activity_PerformWonderItem nowCtrl = nowObj.GetComponent<GameUI_Ctrl_Activity_PerformWonderItem>();
            mItemList.Add(nowCtrl);
            // mIndex equals the row's position in both mItemList and stoneList, which is what
            // NowGetIndex relies on.
            nowCtrl.mIndex = nowInitIndex;
            nowCtrl.Init(GameActivities.Instance.stoneList[nowInitIndex]);
            ++nowInitIndex;
        }
    }

    public void GetRewardCallBack(List<GetItemCtrl> list)
    {
        GameUI_MainManager.uiManager.OpenGetItem(list, transform);

        // Uses the NowGetIndex stored by the row that sent the request.
        mItemList[NowGetIndex].HaveGet(GameActivities.Instance.stoneList[NowGetIndex]);
    }
}
