/*
 * Shows the double-cost activity: a countdown that refreshes itself every second while the
 * activity can run, plus the activity description. Closing destroys the panel and also closes the
 * surrounding activity list if one is open.
 */
using UnityEngine;

public class GameUI_ShuangB : GameUI {

    public UILabel leftTime;
    public UILabel infoLabel;
    public UILabel num;
    void Awake()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }

    void Start()
    {
        Init();
    }

    public override void Init()
    {
        if (GameActivities.Instance.CanDoubleCost)
        {
            CheckTime();
        }

        initContent();
    }

    void initContent()
    {
        // Reads the first double-cost config, so at least one must exist. An empty info string
        // shows a fallback message instead.
        string cFont = ServerActivities.Instance.opDoubleConfigs[0].info;

        if (cFont.Length > 0)
        {
            infoLabel.text = cFont;
        }
        else
        {
            infoLabel.text = "暂无活动内容!";
        }
    }

    void CheckTime()
    {
        // Reschedules itself each second. For example, 1 day 2 h 3 min 4 s renders as 1, EnDay, 2,
        // EnHour, 3, EnMin, 4, EnSec.
        System.TimeSpan t = GameActivities.Instance.DoubleLeftTime;
        leftTime.text = t.Days.ToString() + GameLanguage.EnDay + t.Hours.ToString() + GameLanguage.EnHour + t.Minutes.ToString() + GameLanguage.EnMin + t.Seconds.ToString() + GameLanguage.EnSec;
        Invoke("CheckTime", 1f);
    }

    void ClickPay()
    {
        Debug.Log("aaaa");
        BuyGem();
    }

    public void BuyGem()
    {
        Game_Con_Charge.Ins.InstanceUIObj();

        ClickCloseEvent();
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();
    }

    public void ClickCloseEvent()
    {
        Debug.Log("aaabbbb");
        CloseUI(GameUIType.NONE);

        //在总活动界面上关闭自己
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
