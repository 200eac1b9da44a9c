/*
 * Holds private mail for the client in a singleton dictionary keyed by string, which can be
 * refilled from a locally cached "mail" file. Incoming new-mail data is forwarded to listeners
 * through CheckMail. The send and delete methods each pass a request to ServerHelper with a
 * handler. A delete handler raises its event only when the reply carries NO_ERROR, and it takes
 * the ids from the reply's args.
 */
using System;
using System.Collections.Generic;

public class ServerMail  {

    public Dictionary<string, ServerMailCtrl> dic;
    private static ServerMail instance;
    private ServerMail()
	{
		
	}

    /// <summary>
    /// Init runs once on first access, so dic is an empty dictionary rather than null before
    /// LoadMail is called.
    /// </summary>
    public static ServerMail Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerMail();
                instance.Init();
                
            }

            return instance;
        }
    }

    /// <summary>
    /// An empty file leaves the current dictionary as it is; otherwise the whole dictionary is
    /// replaced by the deserialized contents, not merged into it.
    /// </summary>
    public void LoadMail()
    {
        string str = GameTools.ReadFile("mail", true);

        if (!str.Equals(string.Empty))
        {
            dic = JsonUtil.DeserializeObject<Dictionary<string, ServerMailCtrl>>(str);
        }
    }

    public void Init()
    {
        dic = new Dictionary<string, ServerMailCtrl>();
    }


    public delegate void ServerGetNewMailCallBack(Dictionary<string, ServerSendMailFeedBack> args);

    public event ServerGetNewMailCallBack serverGetNewMailCallBack;

    /// <summary>
    /// A null argument means no new mail and raises nothing.
    /// </summary>
    public void CheckMail(Dictionary<string, ServerSendMailFeedBack> args)
    {
        if (args == null)
        {
            return;
        }

        UnityEngine.Debug.Log("有新私信");
        if (serverGetNewMailCallBack != null)
        {
            serverGetNewMailCallBack(args);
        }
    }

    public void SendMail(int friendId,string testMail)
    {
        ServerHelper.Instance.SendMail(friendId, testMail, SendMailHandler);
    }


    public void SendMailHandler(Response res)
    {
        if (res.errorMsg == GameErrorType.NO_ERROR)
        {
            ServerFeedBackBase feedback = JsonUtil.DeserializeObject<ServerFeedBackBase>(res.value);
        }
    }

    public delegate void ServerDeleteOnceMailOKCallBack(string roleId,string mailId);

    public event ServerDeleteOnceMailOKCallBack serverDeleteOnceMailOKCallBack;

    public delegate void ServerDeletePlayerMailOKCallBack(string roleId);

    public event ServerDeletePlayerMailOKCallBack serverDeletePlayerMailOKCallBack;

    public void DeleteOnceMail(string roleId,string mailId)
    {
        ServerHelper.Instance.DeleteOnceMail(roleId, mailId, DeleteOnceMailHandler);
    }

    /// <summary>
    /// On success, args[0] and args[1] are cast to strings and reported as the role id and the mail
    /// id; on any error code the event is not raised.
    /// </summary>
    public void DeleteOnceMailHandler(Response res)
    {
        if (res.errorMsg == GameErrorType.NO_ERROR)
        {
            ServerDeleteOneMailFeedBack feedback = JsonUtil.DeserializeObject<ServerDeleteOneMailFeedBack>(res.value);

            if (serverDeleteOnceMailOKCallBack != null)
            {
                serverDeleteOnceMailOKCallBack((string)res.args[0], (string)res.args[1]);
            }
        }
    }

    public void DeletePlayerMail(string roleId)
    {
        ServerHelper.Instance.DeletePlayerMail(roleId, DeletePlayerMailHandler);
    }

    /// <summary>
    /// Raises the event with the role id from args[0], and only on NO_ERROR.
    /// </summary>
    public void DeletePlayerMailHandler(Response res)
    {
        if (res.errorMsg == GameErrorType.NO_ERROR)
        {
            ServerFeedBackBase feedback = JsonUtil.DeserializeObject<ServerFeedBackBase>(res.value);

            if (serverDeletePlayerMailOKCallBack != null)
            {
                serverDeletePlayerMailOKCallBack((string)res.args[0]);
            }
        }
    }

    public delegate void ServerCheckMailOKCallBack();
    public event ServerCheckMailOKCallBack serverCheckMailOKCallBack;

    public void ServerCheckMail()
    {
    }

    /// <summary>
    /// The body is deserialized before the error check, so res.value must be parseable JSON even
    /// when an error is returned.
    /// </summary>
    public void ServerCheckMailHandler(Response res)
    {
        IdleFeedBack feedBack = JsonUtil.DeserializeObject<IdleFeedBack>(res.value);
        GameErrorType type = res.errorMsg;
        if (type == GameErrorType.NO_ERROR)
        {
            if (serverCheckMailOKCallBack != null)
            {
                serverCheckMailOKCallBack();
            }
        }
    }

}
