/*
 * Tracks the two daily meal windows and whether each meal has been taken. InitGameData reads the
 * taken flags from ServerEat.result. It builds each window's start and end DateTime on today's
 * date from GameActivities.nowTime and the configured meal times, and converts the same times to
 * seconds since midnight. Eat sends the request to ServerEat. EatHandler marks the meal as taken,
 * clears the activity reminder and raises gameEatOKCallBack.
 */
using System;

public class GameEat:GameBase
{
    private static GameEat instance;

    /// <summary>
    /// Index 0 of ServerEat.result and of eat requests; night is index 1.
    /// </summary>
    public GameEatCtrl morning;
    public GameEatCtrl night;
    public int nextEatTime;
    public System.DateTime noonTime1;
    public System.DateTime noonTime2;
    public System.DateTime nightTime1;
    public System.DateTime nightTime2;

    public static GameEat Instance
    {
        get
        {
            if (instance == null)
                instance = new GameEat();
            return instance;
        }
    }

    private GameEat()
    {

    }

    public override void Init()
    {
        base.Init();
        InitCallBack(); 
    }


    public override void InitGameData()
    {
        morning = new GameEatCtrl();
        morning.HaveEat = ServerEat.Instance.result[0];
        night = new GameEatCtrl();
        night.HaveEat = ServerEat.Instance.result[1];
        int year = GameActivities.Instance.nowTime.Year;
        int month = GameActivities.Instance.nowTime.Month;
        int day = GameActivities.Instance.nowTime.Day;
        // Month and day are not zero-padded; Convert.ToDateTime parses the joined date and config
        // time using the current culture.
        string dayStr = year.ToString() + "-" + month.ToString() + "-" + day.ToString();
        string start1 = ClientBaseConfig.Instance.data.meal_time1[0];
        this.morning.startTime = Convert.ToDateTime(dayStr + " " + start1);
        string end1 = ClientBaseConfig.Instance.data.meal_time1[1];
        this.morning.endTime = Convert.ToDateTime(dayStr + " " + end1);
        string start2 = ClientBaseConfig.Instance.data.meal_time2[0];
        this.night.startTime = Convert.ToDateTime(dayStr + " " + start2);
        string end2 = ClientBaseConfig.Instance.data.meal_time2[1];
        this.night.endTime = Convert.ToDateTime(dayStr + " " + end2);


        // Each configured time must have hour, minute and second parts separated by ':', or the
        // indexing below throws.
        string[] time1Str = start1.Split(':');
        string[] time1BStr = end1.Split(':');
        string[] time2Str = start2.Split(':');
        string[] time2BStr = end2.Split(':');
        // Seconds since midnight, for example "12:30:00" gives 12*3600 + 30*60 + 0 = 45000.
        this.morning.timeF = int.Parse(time1Str[0]) * 3600 + int.Parse(time1Str[1]) * 60 + int.Parse(time1Str[2]);
        this.morning.timeB = int.Parse(time1BStr[0]) * 3600 + int.Parse(time1BStr[1]) * 60 + int.Parse(time1BStr[2]);
        this.night.timeF = int.Parse(time2Str[0]) * 3600 + int.Parse(time2Str[1]) * 60 + int.Parse(time2Str[2]);
        this.night.timeB = int.Parse(time2BStr[0]) * 3600 + int.Parse(time2BStr[1]) * 60 + int.Parse(time2BStr[2]);

        this.morning.lastCanEatState = false;
        this.night.lastCanEatState = false;
    }

   
    public delegate void GameEatOKCallBack(int index);
    public event GameEatOKCallBack gameEatOKCallBack;


    /// <summary>
    /// Subscribes only on first login, so a later Init after relogin does not attach EatHandler a
    /// second time; UnitCallBack removes it.
    /// </summary>
    public void InitCallBack()
    {
        if (!InitData.Instance.firstLogin)
            return;
        ServerEat.Instance.serverEatOKCallBack += EatHandler;
    }

    public void UnitCallBack()
    {
        ServerEat.Instance.serverEatOKCallBack -= EatHandler;
    }

    public void CancelEatEff()
    {
        GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Eat, false);
    }

    public void AddEatEff()
    {
        GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Eat, true);
    }

    public void Eat(int index)
    {
        ServerEat.Instance.Eat(index);
    }

    /// <summary>
    /// Indexes other than 0 and 1 change no meal, yet still clear the reminder and raise the event.
    /// </summary>
    void EatHandler(int index)
    {
        switch (index)
        {
            case 0:
                this.morning.HaveEat = true;
                break;
            case 1:
                this.night.HaveEat = true;
                break;
            default:
                break;
        }
        GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Eat, false);
        if (this.gameEatOKCallBack != null)
            this.gameEatOKCallBack(index);
    }

}
