/*
 * Keeps the unread mailbox as a dictionary keyed by email id and tells listeners how many remain.
 * InitGameData builds it from ServerEmail's list. Reading an email removes its entry, and new-mail
 * notifications from GameHeart add entries not already present and switch on the mail reminder.
 * Init subscribes only on first login, and ClearData removes the same two subscriptions.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEmail : GameBase
{
    static GameEmail instance;

    public delegate void GameEmailReadCallBack(string emailId, List<GetItemCtrl> drop);
    public event GameEmailReadCallBack gameEmailReadCallBack;

    public delegate void GameEmailCheckCallBack(int count);
    public event GameEmailCheckCallBack gameEmailCheckCallBack;


    public Dictionary<string, GameEmailCtrl> dic_EmailData;
    private GameEmail() { }
    public static GameEmail Instance
    {
        get
        {
            if(instance == null)
                instance = new GameEmail();
            return instance;
        }
    }

    public override void Init()
    {
        base.Init();
        if (!InitData.Instance.firstLogin)
            return;
       
        ServerEmail.Instance.serverEmailReadCallBack += HandleserverEmailReadCallBack;
        GameHeart.ins.emailAddNotifyCallBack += HandleemailAddNotifyCallBack;
    }

    public override void ClearData()
    {
        ServerEmail.Instance.serverEmailReadCallBack -= HandleserverEmailReadCallBack;
        GameHeart.ins.emailAddNotifyCallBack -= HandleemailAddNotifyCallBack;
    }

    public override void InitGameData() 
    {
        LoginCtrl.nowProgress = "初始化邮件...";
        dic_EmailData = new Dictionary<string,GameEmailCtrl>();
        foreach (ServerEmailInfoCtrl ctrl in ServerEmail.Instance.dic)
        {
            GameEmailCtrl gameCtrl = new GameEmailCtrl();
            gameCtrl.Init(ctrl);
            // Dictionary.Add throws if the server list repeats an emailId.
            dic_EmailData.Add(ctrl.emailId , gameCtrl);
        }

    }

    #region 回调
    void HandleserverEmailReadCallBack(string emailId, List<GetItemCtrl> drop)
    {
        // The entry is removed before either event fires, so the count reported to listeners
        // already excludes the read email.
        if (dic_EmailData.ContainsKey(emailId))
            dic_EmailData.Remove(emailId);

        if (gameEmailReadCallBack != null)
            gameEmailReadCallBack(emailId, drop);
        if (gameEmailCheckCallBack != null)
            gameEmailCheckCallBack(dic_EmailData.Count);
    }

    void HandleemailAddNotifyCallBack(List<ServerEmailInfoCtrl> args)
    {
        foreach (ServerEmailInfoCtrl ctrl in args)
        {
            // Emails already present are skipped, so a repeated notification neither duplicates
            // nor resets an entry.
            if (!dic_EmailData.ContainsKey(ctrl.emailId))
            {
                GameEmailCtrl gameCtrl = new GameEmailCtrl();
                gameCtrl.Init(ctrl);
                dic_EmailData.Add(ctrl.emailId, gameCtrl);
            }
        }
        if (gameEmailCheckCallBack != null)
            gameEmailCheckCallBack(dic_EmailData.Count);
        // The reminder is switched on after every notification, even when all its emails were
        // already known.
        GameUI_MainManager.SetRemindState(RemindType.Other, RemindCtrlType.Email, true);
    }
    #endregion
}
