/*
 * Shows the mystery shop activity's info text, its discount as separate digit labels, and a
 * countdown that updates every second. GomMysteryShop closes this panel and its container, then
 * opens the mystery shop UI. CloseUI cancels the countdown before the object is destroyed.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_eMysteryShop : GameUI
{
    public UILabel mTime;
    public UILabel mInfo;
    /// <summary>
    /// One label per digit, with the ones digit at index 0.
    /// </summary>
    public UILabel[] mDiscount = new UILabel[3];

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

        CancelInvoke("CheckTime");

        Close();
    }

    void Close()
    {
        Destroy(this.gameObject);
    }

    private void InitGameData()
    {
        mInfo.text = GameActivities.Instance.mysteryInfo;
        // Shows 100 minus MysteryDiscount, split into digits. Example: a MysteryDiscount of 25
        // gives "75", so label 0 shows 5, label 1 shows 7 and label 2 is hidden.
        string dis = (100 - GameActivities.Instance.MysteryDiscount).ToString();
        for (int i = 0; i < dis.Length; i++)
        {
            mDiscount[i].gameObject.SetActive(true);
            // Reads the string from its end, so the labels hold the digits in reverse order.
            mDiscount[i].text = dis[dis.Length - 1 - i].ToString();
        }
        // Hides the labels that have no digit. A value of 100 has three digits and leaves none
        // hidden.
        for (int i = dis.Length; i < mDiscount.Length; i++)
        {
            mDiscount[i].gameObject.SetActive(false);
        }
        CheckTime();
    }

    /// <summary>
    /// Closes this panel before opening the shop UI.
    /// </summary>
    public void GomMysteryShop()
    {
        ClickClose();

        GameUI_Con_Activity_MysteryShop.Ins.InstanceUIObj();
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
        System.TimeSpan leftTime = GameActivities.Instance.mysteryLeftTime;
        mTime.text = leftTime.Days.ToString() + GameLanguage.EnDay + leftTime.Hours.ToString() + GameLanguage.EnHour + leftTime.Minutes.ToString() + GameLanguage.EnMin + leftTime.Seconds.ToString() + GameLanguage.EnSec; ;
        Invoke("CheckTime", 1);
    }
}
