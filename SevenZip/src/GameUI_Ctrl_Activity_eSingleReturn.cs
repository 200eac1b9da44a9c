/*
 * Builds the single-recharge return panel. Awake creates every tier row at once from
 * GameActivities.singleList, numbering them from 1, then shows the info text and starts a
 * countdown that repeats every second. ClickCharge opens the charge UI and then closes this panel
 * and its parent window. CloseUI cancels the countdown and destroys the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_Activity_eSingleReturn : GameUI
{
    public UILabel mTime;
    public UILabel mInfo;

    public Transform itemTable;

    public GameObject baseItem;
    public List<SingleBackCtrl> singleList;
    public Vector3 startPos;
    public float offY;

    /// <summary>
    /// Rows in build order; each row's 1-based index is its count after being added.
    /// </summary>
    public List<GameUI_Ctrl_Activity_eSingleItem> itemList = new List<GameUI_Ctrl_Activity_eSingleItem>();
    void Awake()
    {
        Init();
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
        // Stops the pending CheckTime call before destruction.
        CancelInvoke("CheckTime");
        Close();
    }

    void Close()
    {
        Destroy(gameObject);
    }

    void InitGameData()
    {
        singleList = GameActivities.Instance.singleList;
        for (int i = 0; i < singleList.Count; i++)
        {
             GameObject go = (GameObject)Instantiate(baseItem);
            go.transform.parent = itemTable.gameObject.transform;
            // Row i is placed at startPos plus i times offY.
            go.transform.localPosition = startPos + new Vector3(0, offY, 0) * i;
            GameUI_Ctrl_Activity_eSingleItem item = go.GetComponent<GameUI_Ctrl_Activity_eSingleItem>();
            itemList.Add(item);
            // Set after Add, so the first row gets 1, which the row's background cycling relies
            // on.
            item.index = itemList.Count;
            item.Init(singleList[i]);
            // Activated after Init, so the row first appears already filled.
            go.SetActive(true);
        }
        mInfo.text = GameActivities.Instance.singleBackInfo;
        CheckTime();
    }

    public void ClickCharge()
    {
        // Opens the charge UI before this panel and its parent close.
        Game_Con_Charge.Ins.InstanceUIObj();
        ClickClose();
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
        System.TimeSpan timeSpan = GameActivities.Instance.singleBackLeftTime;
        // The remaining time is read fresh on each one-second tick.
        mTime.text = timeSpan.Days.ToString() + GameLanguage.EnDay + timeSpan.Hours.ToString() + GameLanguage.EnHour + timeSpan.Minutes.ToString() + GameLanguage.EnMin + timeSpan.Seconds.ToString() + GameLanguage.EnSec;
        Invoke("CheckTime", 1.0f);
    }
}
