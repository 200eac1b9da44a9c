/*
 * Lists the equipment reward rows from GameActivities.Instance.equipmentList and shows a countdown
 * that updates every second. Awake subscribes GetRewardCallBack and sets the info label, and
 * Update adds one row per frame. A row that requests its reward writes its index into NowGetIndex.
 * The OK callback then opens the get-item panel and redraws that row from the equipmentList entry
 * at the same index.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_Activity_eEquipEvo : GameUI
{
    public static GameUI_Ctrl_Activity_eEquipEvo Instance = null;
    private List<GameUI_Ctrl_Activity_eEquipEvoItem> mItemList = new List<GameUI_Ctrl_Activity_eEquipEvoItem>();
    public UILabel mTime;
    public UILabel mInfo;


    public Vector3 startPos;
    public float offY;
    /// <summary>
    /// Rows built so far, and the next equipmentList index to build.
    /// </summary>
    public int nowInitIndex = 0;
    public GameObject baseItem;
    public Transform table;

    /// <summary>
    /// Set by the row that asked for its reward; GetRewardCallBack uses it to choose the row to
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
        // Removed again by UnitCallBack.
        GameActivities.Instance.gameEquipmentOKCallBack += GetRewardCallBack;
    }

    public override void UnitCallBack()
    {
        GameActivities.Instance.gameEquipmentOKCallBack -= GetRewardCallBack;
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);

        // Ends the one-second CheckTime chain so it does not outlive this object.
        CancelInvoke("CheckTime");

        Close();
    }

    void Close()
    {
        Destroy(this.gameObject);
    }

    private void InitGameData()
    {
        mItemList = new List<GameUI_Ctrl_Activity_eEquipEvoItem>();
        mInfo.text = GameActivities.Instance.equipmentInfo;
        CheckTime();
    }

    void CheckTime()
    {
        System.TimeSpan leftTime = GameActivities.Instance.equipmentLeftTime;
        // Example: 0 days, 5 hours, 30 minutes and 0 seconds prints 0, 5, 30 and 0, each followed
        // by its GameLanguage unit string.
        mTime.text = leftTime.Days.ToString() + GameLanguage.EnDay + leftTime.Hours.ToString() + GameLanguage.EnHour + leftTime.Minutes.ToString() + GameLanguage.EnMin + leftTime.Seconds.ToString() + GameLanguage.EnSec; ;
        // Re-arms itself every second until CancelInvoke runs in CloseUI.
        Invoke("CheckTime", 1);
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
        // Adds one row per frame until every equipmentList entry has a row.
        if (nowInitIndex < GameActivities.Instance.equipmentList.Count)
        {
            GameObject nowObj = (GameObject)Instantiate(baseItem);
            nowObj.SetActive(true);
            nowObj.transform.parent = table;
            // Example: with offY -90, row 2 sits 180 units below startPos in table's local space.
            nowObj.transform.localPosition = startPos + new Vector3(0, offY, 0) * nowInitIndex;
            GameUI_Ctrl_Activity_eEquipEvoItem nowCtrl = nowObj.GetComponent<GameUI_Ctrl_Activity_eEquipEvoItem>();
            mItemList.Add(nowCtrl);
            // mIndex ties the row to the same index in mItemList and equipmentList.
            nowCtrl.mIndex = nowInitIndex;
            nowCtrl.Init(GameActivities.Instance.equipmentList[nowInitIndex]);
            ++nowInitIndex;
        }
    }

    public void GetRewardCallBack(List<GetItemCtrl> list)
    {
        GameUI_MainManager.uiManager.OpenGetItem(list, transform);
        // NowGetIndex must hold the index of the row that sent the request.
        mItemList[NowGetIndex].HaveGet(GameActivities.Instance.equipmentList[NowGetIndex]);
    }
}
