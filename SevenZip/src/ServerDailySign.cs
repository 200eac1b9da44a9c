/*
 * Tracks the player's monthly sign-in position (month, day and a sign count) in one lazily created
 * shared instance. InitData seeds the position from server feedback. DailySignin sends the request
 * through ServerHelper, and its handler sets the count, applies the returned drops and raises the
 * event. ResetCount then moves to the next day.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerDailySign
{
    public int currentDay;

    public int currentSignCount;

    public int currentMonth;

    public event DailySigninCallBack dailySigninCallBack;

    private ServerDailySign() { }

    private static ServerDailySign instance;

    public static ServerDailySign Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerDailySign();
            }
            return instance;
        }
    }

    public void InitData(MonthSignFeedBack feed)
    {
        currentDay = feed.day;
        currentMonth = feed.month;
        currentSignCount = feed.multiple;
    }

    public void ResetCount()
    {
        currentDay++;
        // The client table has no entry past the month's last day, so, for example, day 31 with no
        // entry becomes day 1 of currentMonth + 1.
        if (ClientDailySign.Instance.GetDialySignData(currentMonth, currentDay) == null)
        {
            currentDay = 1;
            currentMonth++;
        }
        currentSignCount = 0;
    }

    public void DailySignin()
    {
        ServerHelper.Instance.DailySignin(DailySigninHandler);
    }

    private void DailySigninHandler(Response res)
    {
        if (res.errorMsg != GameErrorType.NO_ERROR)
        {
            return;
        }
        // The day's entry is dereferenced directly, so currentMonth and currentDay must name an
        // existing entry; meeting its vipLevel gives a count of 2, otherwise 1.
        if (GamePlayer.Instance.data.vipLevel >= ClientDailySign.Instance.GetDialySignData(currentMonth, currentDay).vipLevel)
        {
            currentSignCount = 2;
        }
        else
        {
            currentSignCount = 1;
        }

        // The drops are applied before listeners receive the display list built from them.
        List<DropCtrl> ctrls = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
        List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(ctrls);

        GameDrop.Instance.CheckDrop(drops);
        if (dailySigninCallBack != null)
        {
            dailySigninCallBack(GameTools.GetShowList(drops));
        }
    }

    public delegate void DailySigninCallBack(List<GetItemCtrl> ctrl);
}
