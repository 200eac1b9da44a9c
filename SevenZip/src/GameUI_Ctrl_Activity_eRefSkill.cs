/*
 * Drives the skill-refresh activity panel. Awake subscribes GetRewardCallBack to
 * gameSkillFreshOKCallBack, shows the info text and the current refresh count, and starts a
 * one-second countdown. Update builds one row per frame from skillRefList, giving each its index
 * and a position offY below the previous row. When the claim callback fires, it shows the obtained
 * items and refreshes the row whose index NowGetIndex holds, as set by that row's GetReward.
 * CloseUI cancels the countdown and destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_Activity_eRefSkill : GameUI
{
    public static GameUI_Ctrl_Activity_eRefSkill Instance;

    public UILabel mTime;

    public UILabel mInfo;

    /// <summary>
    /// Shows the player's current refresh count, set once in InitGameData.
    /// </summary>
    public UILabel mCount;

    public Vector3 startPos;

    public float offY;

    public int nowInitIndex = 0;

    public GameObject baseItem;

    public Transform table;

    /// <summary>
    /// Row to refresh when the claim callback fires.
    /// </summary>
    public int NowGetIndex = 0;

    private List<GameUI_Ctrl_Activity_eRefSkillItem> mItemList = new List<GameUI_Ctrl_Activity_eRefSkillItem>();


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
        // Paired with the removal in UnitCallBack.
        GameActivities.Instance.gameSkillFreshOKCallBack += new GameActivities.GameSkillFreshOKCallBack(GetRewardCallBack);
    }

    public override void UnitCallBack()
    {
        GameActivities.Instance.gameSkillFreshOKCallBack -= new GameActivities.GameSkillFreshOKCallBack(GetRewardCallBack);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        // Cancels the self-rescheduling countdown before destruction.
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
        // Reset so rows built by Update start at index 0.
        mItemList = new List<GameUI_Ctrl_Activity_eRefSkillItem>();
        mInfo.text = GameActivities.Instance.skillRefInfo;
        // Set once here; it is not updated after a claim.
        mCount.text = GameActivities.Instance.skillRefCount.ToString() + string.Empty;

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
        System.TimeSpan timeSpan = GameActivities.Instance.skillRefLeftTime;
        // For example, 0 days 5 h 0 min 9 s gives "0" + EnDay + "5" + EnHour + "0" + EnMin + "9" +
        // EnSec.
        mTime.text = timeSpan.Days.ToString() + GameLanguage.EnDay + timeSpan.Hours.ToString() + GameLanguage.EnHour + timeSpan.Minutes.ToString() + GameLanguage.EnMin + timeSpan.Seconds.ToString() + GameLanguage.EnSec;
        Invoke("CheckTime", 1.0f);
    }


    void Update()
    {
        // One row per frame until skillRefList is covered.
        if (nowInitIndex < GameActivities.Instance.skillRefList.Count)
        {
            GameObject item = (GameObject)Instantiate(baseItem);
            item.SetActive(true);
            item.transform.parent = table;
            // Row n sits at startPos plus n times offY on the y axis.
            item.transform.localPosition = startPos + new Vector3(0, offY, 0) * nowInitIndex;
            GameUI_Ctrl_Activity_eRefSkillItem itemCtrl = item.GetComponent<GameUI_Ctrl_Activity_eRefSkillItem>();
            mItemList.Add(itemCtrl);
            itemCtrl.mIndex = nowInitIndex;
            itemCtrl.Init(GameActivities.Instance.skillRefList[nowInitIndex]);
            nowInitIndex++;
        }
    }
    public void GetRewardCallBack(List<GetItemCtrl> list)
    {
        GameUI_MainManager.uiManager.OpenGetItem(list, transform);
        // The entry at NowGetIndex supplies the row's new state.
        mItemList[NowGetIndex].HaveGet(GameActivities.Instance.skillRefList[NowGetIndex]);
    }
}
