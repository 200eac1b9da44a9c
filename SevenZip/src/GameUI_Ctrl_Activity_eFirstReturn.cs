/*
 * Shows the first-return activity's info text, discount and a countdown that updates every second.
 * ClickCharge opens the charge UI and then closes this panel and its container. The countdown is
 * cancelled in CloseUI before the object is destroyed.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_eFirstReturn : GameUI
{
    public UILabel mTime;
    public UILabel mInfo;
    public UILabel mDiscount;

    void Awake()
    {
        Init();
    }

    public override void Init()
    {
        InitCallBack();

        InitGameData();
    }

    /// <summary>
    /// No events are subscribed, so there is nothing to undo in UnitCallBack.
    /// </summary>
    public override void InitCallBack()
    {
    }

    public override void UnitCallBack()
    {
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);

        CancelInvoke("CheckTime");

        Close();
    }

    void Close()
    {
        Destroy(this.gameObject);
    }

    private void InitGameData()
    {
        mInfo.text = GameActivities.Instance.firstBackInfo;
        // Shows FirstDiscount as the plain number it holds.
        mDiscount.text = GameActivities.Instance.FirstDiscount.ToString();
        CheckTime();
    }

    /// <summary>
    /// Opens the charge UI first, then closes this panel and the GameUI_TotalHuoDong container.
    /// </summary>
    public void ClickCharge()
    {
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
        System.TimeSpan leftTime = GameActivities.Instance.firstBackLeftTime;
        // Days, hours, minutes and seconds of firstBackLeftTime, each followed by its GameLanguage
        // unit string.
        mTime.text = leftTime.Days.ToString() + GameLanguage.EnDay + leftTime.Hours.ToString() + GameLanguage.EnHour + leftTime.Minutes.ToString() + GameLanguage.EnMin + leftTime.Seconds.ToString() + GameLanguage.EnSec; ;
        // Calls itself again one second later, until CloseUI cancels it.
        Invoke("CheckTime", 1);
    }
}
