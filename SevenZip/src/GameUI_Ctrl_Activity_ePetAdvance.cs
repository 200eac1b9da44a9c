/*
 * Drives the pet-advancement activity panel. Awake subscribes GetRewardCallBack to
 * gamePetAdvOKCallBack, shows the info text and starts a countdown that refreshes each second.
 * Update builds one row per frame from petAdvList at evenly spaced positions. When the callback
 * fires, it shows the obtained items and refreshes the row whose index the clicked row stored in
 * NowGetIndex. Closing cancels the countdown and destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
public class GameUI_Ctrl_Activity_ePetAdvance : GameUI
{
    public static GameUI_Ctrl_Activity_ePetAdvance Instance;
    public UILabel mTime;
    public UILabel mInfo;
    private List<GameUI_Ctrl_Activity_ePetAdItem> mItemList = new List<GameUI_Ctrl_Activity_ePetAdItem>();
    public Vector3 startPos;
    public float offY;
    public int nowInitIndex = 0;
    public GameObject baseItem;
    public Transform table;
    /// <summary>
    /// Row to refresh on success; written by a row's GetReward.
    /// </summary>
    public int NowGetIndex = 0;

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
        // Paired with UnitCallBack; removal works because delegates of the same target and method
        // compare equal.
        GameActivities.Instance.gamePetAdvOKCallBack += new GameActivities.GamePetAdvOKCallBack(GetRewardCallBack);
    }

    public override void UnitCallBack()
    {
        GameActivities.Instance.gamePetAdvOKCallBack -= new GameActivities.GamePetAdvOKCallBack(GetRewardCallBack);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        // Stops the self-rescheduling countdown before the object is destroyed.
        CancelInvoke("CheckTime");
        Close();
    }

    void Close()
    {
        Destroy(gameObject);
    }
    /// <summary>
    ///  初始化界面
    /// </summary>
    private void InitGameData()
    {
        // Reset so Update's rows start at index 0.
        mItemList = new List<GameUI_Ctrl_Activity_ePetAdItem>();
        mInfo.text = GameActivities.Instance.petAdvInfo;
        CheckTime();
    }

    void CheckTime()
    {
        System.TimeSpan timeSpan = GameActivities.Instance.petAdvLeftTime;
        // Units come from fixed GameLanguage fields rather than the language table, e.g. "2" +
        // EnDay + "5" + EnHour….
        mTime.text = timeSpan.Days.ToString() + GameLanguage.EnDay + timeSpan.Hours.ToString() + GameLanguage.EnHour + timeSpan.Minutes.ToString() + GameLanguage.EnMin + timeSpan.Seconds.ToString() + GameLanguage.EnSec;
        Invoke("CheckTime", 1.0f);
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    void Update()
    {
        // One row per frame until every petAdvList entry has a row.
        if (nowInitIndex < GameActivities.Instance.petAdvList.Count)
        {
            GameObject item = (GameObject)Instantiate(baseItem);
            item.SetActive(true);
            item.transform.parent = table;
            // Row n sits at startPos plus n times offY on the y axis.
            item.transform.localPosition = startPos + new Vector3(0, offY, 0) * nowInitIndex;
            GameUI_Ctrl_Activity_ePetAdItem itemCtrl = item.GetComponent<GameUI_Ctrl_Activity_ePetAdItem>();
            mItemList.Add(itemCtrl);
            itemCtrl.mIndex = nowInitIndex;
            itemCtrl.Init(GameActivities.Instance.petAdvList[nowInitIndex]);
            nowInitIndex++;
        }
    }
    public void GetRewardCallBack(List<GetItemCtrl> list)
    {
        GameUI_MainManager.uiManager.OpenGetItem(list, transform);
        // NowGetIndex must match a row that has already been built, or the list index fails.
        mItemList[NowGetIndex].HaveGet(GameActivities.Instance.petAdvList[NowGetIndex]);
    }

}
