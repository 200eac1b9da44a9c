/*
 * Tracks a seven-day sign-in cycle. InitGameData builds one GameSignItem per day from the sign
 * table and drop counts, marks each day as claimed, claimable or locked from ServerSign's current
 * day and signed flag, and sets the activity reminder. SignIn asks ServerSign to sign in.
 * SignInOKCallBack, subscribed only on a first login, marks today claimed, passes the drops to
 * GameDrop and raises gameSignOverOKCallBack with the displayable list.
 */
using System;
using System.Collections.Generic;

public class GameSign : GameBase
{
    private static GameSign instance;
    public List<GameSignItem> items;
    public int day;
    public bool sign;
    public delegate void GameSignOverOKCallBack(List<GetItemCtrl> list);
    public event GameSignOverOKCallBack gameSignOverOKCallBack;

    public static GameSign Instance
    {
        get
        {
            if (instance == null) instance = new GameSign();
            return instance;
        }
    }

    private GameSign()
    {

    }

    #region Init

    public override void Init()
    {
        base.Init();
        InitCallBack();
    }

    public override void InitGameData()
    {
        items = new List<GameSignItem>();
        base.InitGameData();
        // day is 1-based, so item i belongs to day i + 1.
        day = ServerSign.Instance.signin_index;
        sign = ServerSign.Instance.have_signin;
        for (int i = 0; i < 7; i++)
        {
            ClientSignCtrl ctrl = ClientSign.Instance.GetSignCtrl(i);
            String dropId = ctrl.dropid;
            items.Add(new GameSignItem());
            items[i].dropId = dropId;
            items[i].count = ClientDropData.Instance.GetDropCount(dropId);
            // With day 3 and sign false, items 0 and 1 are claimed, item 2 is claimable, and items
            // 3 to 6 are locked.
            if (day > i + 1)
            {
                items[i].haveGot = true;
            }
            else if (day == i + 1)
            {
                if (sign)
                {
                    items[i].haveGot = true;
                    GameUI_MainManager.SetRemindState(RemindType.Activity,RemindCtrlType.Sign,false);
                }
                else
                {
                    items[i].haveGot = false;
                    items[i].canGet = true;
                    GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Sign, true);
                }
            }
            else
            {
                items[i].haveGot = false;
                items[i].canGet = false;
                // The reminder is written on every pass, so the value that remains comes from the
                // last day processed. For day below 7 that is day > 0 && !sign.
                GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Sign, day > 0 && !sign);
            }
        }
    }

    public void InitCallBack()
    {
        if (!InitData.Instance.firstLogin)
        {
            return;
        }
        ServerSign.Instance.serverSignOverOKCallBack += SignInOKCallBack;
    }

    #endregion

    #region get today prices

    /// <summary>
    /// Ignores index and returns the first drop of the current day's entry. day - 1 turns the
    /// 1-based day into a table index, so day must be at least 1.
    /// </summary>
    public GameItemCtrl GetTodayPrices(int index)
    {
        GameItemCtrl ctrl = new GameItemCtrl();
        ClientSignCtrl cCtrl = ClientSign.Instance.GetSignCtrl(day - 1);
        String dropId = cCtrl.dropid;
        ClientDropCtrl[] dropCtrls = ClientDropData.Instance.dic[dropId];
        ctrl.itemId = dropCtrls[0].id;
        ctrl.count = dropCtrls[0].count;
        ctrl.Init();
        return ctrl;
    }

    public void SignIn()
    {
        ServerSign.Instance.SignIn();
    }

    private void SignInOKCallBack(List<GameDropCtrl> ctrls)
    {
        GameUI_MainManager.SetRemindState(RemindType.Activity, RemindCtrlType.Sign, false);
        // day - 1 indexes items, so InitGameData must already have built items with day between 1
        // and 7.
        items[day - 1].haveGot = true;
        sign = true;
        GameDrop.Instance.CheckDrop(ctrls);
        sign = true;
        if (gameSignOverOKCallBack != null)
        {
            gameSignOverOKCallBack(GameTools.GetShowList(ctrls));
        }
    }
    #endregion
}

public class GameSignItem
{
    public String dropId;
    public int count;
    public bool haveGot;
    public bool canGet;

    public GameSignItem()
    {
        
    }
}
