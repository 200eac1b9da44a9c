/*
 * Builds a month's sign-in grid, one day per frame. Update compares a running day counter with
 * nowIndex and clones the template for an already-signed day, for today or for a later day. It
 * stops once the counter passes the number of days in nowMonth of the current year. The lifecycle
 * overrides pass straight through to the base GameUI.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_MonthSign : GameUI
{
    public int nowMonth;
    public int nowIndex;
    public bool haveSignTag1;
    public bool haveSignTag2;
    public bool haveSignTag3;
    public int nowTag;

    public GameUI_Ctrl_MonthSignCtrl haveSignBase;
    public GameUI_Ctrl_MonthSignCtrl todayBase;
    public GameUI_Ctrl_MonthSignCtrl tomorrowBase;

    private List<GameUI_Ctrl_MonthSignCtrl> list;

    void Start()
    {

    }

    /// <summary>
    /// This is the next day to build, starting at 1. It goes up once per frame, so a 31-day month
    /// takes 31 frames to finish.
    /// </summary>
    int index = 1;

    void Update()
    {
        // Building stops when nowMonth is outside 1 to 12, which would make DaysInMonth throw, or
        // when every day is built. For example, with nowMonth 2 in a leap year it stops once index
        // reaches 30.
        if (nowMonth < 1 || nowMonth > 12 || index > System.DateTime.DaysInMonth(System.DateTime.Now.Year, nowMonth))
            return;
        // Days before nowIndex use haveSignBase, day nowIndex uses todayBase, and later days use
        // tomorrowBase.
        if (index < nowIndex)
        {
            GameObject baseObj = (GameObject)GameObject.Instantiate(haveSignBase.gameObject);
            GameUI_Ctrl_MonthSignCtrl item = baseObj.GetComponent<GameUI_Ctrl_MonthSignCtrl>();
        }
        else if (index == nowIndex)
        {
            GameObject baseObj = (GameObject)GameObject.Instantiate(todayBase.gameObject);
            GameUI_Ctrl_MonthSignCtrl item = baseObj.GetComponent<GameUI_Ctrl_MonthSignCtrl>();
        }
        else
        {
            GameObject baseObj = (GameObject)GameObject.Instantiate(tomorrowBase.gameObject);
            GameUI_Ctrl_MonthSignCtrl item = baseObj.GetComponent<GameUI_Ctrl_MonthSignCtrl>();
        }
        index++;
	}

    public override void Init()
    {
        list = new List<GameUI_Ctrl_MonthSignCtrl>();
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
    }

    public void ClickClose()
    {
    }

    public void ClickSign(GameObject obj)
    {
    }

    private void Close()
    {
    }
}
