/*
 * Drives the pet-evolution activity panel. Awake subscribes GetRewardCallBack to
 * gamePetEvoOKCallBack, shows the info text and starts a one-second countdown. Update adds one row
 * per frame from petEvoList, each placed offY below the last and given its index. On success the
 * callback shows the rewards and refreshes the row stored in NowGetIndex by that row's GetReward.
 * Closing cancels the countdown and destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;
public class GameUI_Ctrl_Activity_ePetEvo : GameUI
{
    public static GameUI_Ctrl_Activity_ePetEvo Instance;
    public UILabel mTime;
    public UILabel mInfo;
    public Vector3 startPos;
    public float offY;
    public int nowInitIndex = 0;
    public GameObject baseItem;
    public Transform table;
    /// <summary>
    /// Row to refresh on success; written by a claimable row.
    /// </summary>
    public int NowGetIndex = 0;
    private List<GameUI_Ctrl_Activity_ePetEvoItem> mItemList = new List<GameUI_Ctrl_Activity_ePetEvoItem>();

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
        // Removed again in UnitCallBack using an equal delegate for the same method.
        GameActivities.Instance.gamePetEvoOKCallBack += new GameActivities.GamePetEvoOKCallBack(GetRewardCallBack);
    }

    public override void UnitCallBack()
    {
        GameActivities.Instance.gamePetEvoOKCallBack -= new GameActivities.GamePetEvoOKCallBack(GetRewardCallBack);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        // Stops the pending CheckTime call before destruction.
        CancelInvoke("CheckTime");
        Close();
    }
    void Close()
    {
        Destroy(gameObject);
    }
    private void InitGameData()
    {
        // Fresh list so row positions match nowInitIndex.
        mItemList = new List<GameUI_Ctrl_Activity_ePetEvoItem>();
        mInfo.text = GameActivities.Instance.petEvoInfo;
        CheckTime();
    }

    void CheckTime()
    {
        System.TimeSpan timeSpan = GameActivities.Instance.petEvoLeftTime;
        // Read fresh from GameActivities each second; fixed English unit strings follow each
        // number.
        mTime.text = timeSpan.Days.ToString() +  GameLanguage.EnDay + timeSpan.Hours.ToString() + GameLanguage.EnHour + timeSpan.Minutes.ToString() +  GameLanguage.EnMin + timeSpan.Seconds.ToString() + GameLanguage.EnSec;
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
        // Builds one row per frame until petEvoList is covered.
        if (nowInitIndex < GameActivities.Instance.petEvoList.Count)
        {
            GameObject item = (GameObject)Instantiate(baseItem);
            item.SetActive(true);
            item.transform.parent = table;
            // Example: offY -80 puts row 3 at startPos.y - 240.
            item.transform.localPosition = startPos + new Vector3(0, offY, 0) * nowInitIndex;
            GameUI_Ctrl_Activity_ePetEvoItem itemCtrl = item.GetComponent<GameUI_Ctrl_Activity_ePetEvoItem>();
            mItemList.Add(itemCtrl);
            itemCtrl.mIndex = nowInitIndex;
            itemCtrl.Init(GameActivities.Instance.petEvoList[nowInitIndex]);
            nowInitIndex++;
        }
    }

    public void GetRewardCallBack(List<GetItemCtrl> list)
    {
        GameUI_MainManager.uiManager.OpenGetItem(list, transform);
        // Refreshes the claimed row with its current list entry.
        mItemList[NowGetIndex].HaveGet(GameActivities.Instance.petEvoList[NowGetIndex]);
    }
}
