/*
 * Keeps the messages pushed to this client and relays message-related server replies to listeners.
 * CheckMessage merges a pushed dictionary into dic and raises the refresh event with only the
 * entries whose keys were not already held. The other handlers read Response.errorMsg first. On
 * NO_ERROR they may parse Response.value, update local state and raise an OK event; otherwise the
 * send, ban and visit handlers raise a matching error event that carries the error type. Every
 * event is raised only when it has subscribers.
 */
using UnityEngine;
using System.Collections.Generic;


public class ServerMessage {
    private static ServerMessage instance;
    //推送的数据
    public Dictionary<string, ServerMessageCtrl> dic;
    //记录访问朋友的
    VisitFriendFeedBack visitFriendFeedBack;

    //刷新消息的回调事件，传递ServerMessageCtrl
    public delegate void ServerGetNewMessageCallBack(List<ServerMessageCtrl> ctrl);
    public event ServerGetNewMessageCallBack serverRefeshCallBack;

    //检查是否要自动重新订一个新的消息
    public delegate void ServerCheckMessageOKCallBack();
    public event ServerCheckMessageOKCallBack serverCheckMessageOKCallBack;

    //发送消息成功
    public delegate void ServerSendNewMessageOKCallBack();
    public event ServerSendNewMessageOKCallBack serverSendNewMessageOKCallBack;
    //好友已不存在
    public delegate void ServerSendNewMessageErrorCallBack(GameErrorType type);
    public event ServerSendNewMessageErrorCallBack serverSendNewMessageErrorCallBack;

    //删除消息成功
    public delegate void ServerDeleteMessageOKCallBack(string deleteMessageID);
    public event ServerDeleteMessageOKCallBack serverDeleteMessageOKCallBack;

    //屏蔽消息成功
    public delegate void ServerAddBanMessageOKCallBack();
    public event ServerAddBanMessageOKCallBack serverAddBanMessageOKCallBack;
    //已经在屏蔽名单
    public delegate void ServerAddBanMessageErrorCallBack(GameErrorType type);
    public event ServerAddBanMessageErrorCallBack serverAddBanMessageErrorCallBack;

    //访问朋友
    //访问朋友成功
    public delegate void ServerVisitFriendOKCallBack(VisitFriendFeedBack feed);
    public event ServerVisitFriendOKCallBack serverVisitFriendOKCallBack;
    //访问朋友失败
    public delegate void ServerVisitFriendErrorCallBack(GameErrorType type);
    public event ServerVisitFriendErrorCallBack serverVisitFriendErrorCallBack;


    private ServerMessage()
    {

    }

    public static ServerMessage Instance {
        get {
            // Init runs right after construction, so dic is never null once Instance has been
            // read.
            if(instance == null)
            {
                instance = new ServerMessage();
                instance.Init();
            }
            return instance;
        }
    }



    public void Init()
    {
        // Replaces any existing dictionary, so calling Init again forgets every message seen so
        // far and lets those messages count as new.
        dic = new Dictionary<string, ServerMessageCtrl>();
    }

    
    
    public void ServerCheckMessage()
    {
    }
    /// <summary>
    /// 订了新的监听，这个values没意义
    /// </summary>
    /// <param name="res"></param>
    public void ServerCheckMessageHandler(Response res)
    {
        IdleFeedBack feed = JsonUtil.DeserializeObject<IdleFeedBack>(res.value);
        GameErrorType type = res.errorMsg;
        // Only errorMsg decides whether the event is raised; an error reply raises nothing.
        if (type == GameErrorType.NO_ERROR)
        {
            if (serverCheckMessageOKCallBack != null)
            {
                serverCheckMessageOKCallBack();
            }
            return;
        }
    }

    /// <summary>
    /// 检查有没有新的留言
    /// </summary>
    /// <param name="args"></param>
    public void CheckMessage(Dictionary<string,ServerMessageCtrl> args)
    {
        List<ServerMessageCtrl> temp = new List<ServerMessageCtrl>();
        // A null push returns before logging or raising anything.
        if (args == null)
        {
            return;
        }
        Debug.Log("有新留言");
        // Keys already in dic are skipped, so a message pushed twice reaches listeners once; new
        // keys are stored and collected for the event. For example, with dic holding 5 and args
        // holding 5 and 7, only 7 is added and reported.
        foreach (var v in args.Keys)
        {
            if (dic.ContainsKey(v))
            {
                Debug.Log("无用留言");
                //已经收到过
            }
            else
            {
                Debug.Log("有效留言");
                //没有收到过
                dic.Add(v, args[v]);
                temp.Add(args[v]);
            }
        }
        // No event fires when every pushed key was already known.
        if (temp.Count != 0)
        {
            if (serverRefeshCallBack != null)
            {
                serverRefeshCallBack(temp);
            }
        }
    }

	public void EnterMessage()
	{
	}

    public void ExitMessage()
	{
	}



    //发发送消息-----------------------------------
    public void SendMessage(int friendId, string message)
    {
        // The reply arrives later in SendMessageHandler; success and failure go to separate
        // events.
        ServerHelper.Instance.SendMessage(friendId, message, SendMessageHandler);
    }
    /// <summary>
    /// 发送消息成功或失败的回调
    /// </summary>
    /// <param name="res"></param>
    public void SendMessageHandler(Response res)
    {
        SendMessageFeedBack feed;
        GameErrorType type = res.errorMsg;
        // On success the OK event carries no data; any other errorMsg is passed to the error event
        // unchanged.
        if (type == GameErrorType.NO_ERROR)
        {
            feed = JsonUtil.DeserializeObject<SendMessageFeedBack>(res.value);
            if (serverSendNewMessageOKCallBack != null)
            {
                serverSendNewMessageOKCallBack();
            }
            return;
        }
        if (serverSendNewMessageErrorCallBack != null)
        {
            serverSendNewMessageErrorCallBack(res.errorMsg);
        }


    }


    //删除一条消息 ------------------------------------------------------
    public void DeleteMessage(int messageId)
    {
    }

    public void DeleteMessageHandler(Response res)
    {
        ServerDeleteMessageFeedBack feed;
        string messageId;

        GameErrorType type = res.errorMsg;
        // Only a NO_ERROR reply is handled; failures raise no event.
        if (type == GameErrorType.NO_ERROR)
        {
            feed = JsonUtil.DeserializeObject<ServerDeleteMessageFeedBack>(res.value);
            
            if (serverDeleteMessageOKCallBack != null)
            {
                
                // The id to drop comes from the reply body, not from the request, and it is
                // removed from dic when present before the event reports it.
                messageId = feed.message_delete;
                if (dic.ContainsKey(messageId))
                {
                    Debug.Log("severMessage Delete Message:" + messageId);
                    dic.Remove(messageId);
                }
                serverDeleteMessageOKCallBack(messageId);
            }
            return;
        }
        
    }


    //屏蔽消息--------------------------------------
    public void AddBanList(int roleId)
    {
    }



    public void AddBanListHandler(Response res)
    {

        GameErrorType type = res.errorMsg;
        // Success and failure map to separate events; the error event receives errorMsg as is.
        if (type == GameErrorType.NO_ERROR)
        {
            
            if (serverAddBanMessageOKCallBack != null)
            {
                serverAddBanMessageOKCallBack();
            }
            return;
        }
        if (serverAddBanMessageErrorCallBack != null)
        {
            serverAddBanMessageErrorCallBack(res.errorMsg);
        }

    }






    //访问朋友---------------------------------------
    public void VisitFriend(int roleId)
    {
    }

    public void VisitFriendHandler(Response res)
    {

        GameErrorType type = res.errorMsg;
        if (type == GameErrorType.NO_ERROR)
        {
            // The last successful visit reply is kept in visitFriendFeedBack and also passed to
            // listeners.
            visitFriendFeedBack = JsonUtil.DeserializeObject<VisitFriendFeedBack>(res.value);
            
            if (serverVisitFriendOKCallBack != null)
            {
                serverVisitFriendOKCallBack(visitFriendFeedBack);
            }
            return;
        }
        if (serverVisitFriendErrorCallBack != null)
        {
            serverVisitFriendErrorCallBack(res.errorMsg);
        }


    }

}






/// <summary>
/// One pushed message; CheckMessage stores it under the key it had in the pushed dictionary, not
/// under id.
/// </summary>
public class ServerMessageCtrl
{
	public int id;
	public int create_time;
	public int last_login;
	public string name;
	public int level;
	public string message;
	public string roleid;
	public int send_time;
	public string avatar_id;
	public string leader;
	public int luckycat_level;
    //成员ID
    public string[] member;
    //经纬度
    public double latitude;
    public double longitude;


    public int sex;
}

//删除消息的反馈
public class ServerDeleteMessageFeedBack : ServerFeedBackBase
{
    //删除的那条消息的messageId
    public string message_delete;
}
