/*
 * Singleton entry point for notification payloads. CheckNotify receives a deserialized
 * ServerNotifyCtrl, and TestHandler parses a test reply into a jagged TestCtrl array and logs its
 * shape.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerNotify {
	
	private static ServerNotify instance;

	private ServerNotify()
	{
		
	}

	public static ServerNotify Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new ServerNotify();
			}
			return instance;
		}
	}

	public void CheckNotify(ServerNotifyCtrl ctrl)
	{
		// A null payload is logged and ignored; a non-null one returns with no effect here.
		if(ctrl == null)
		{
            Debug.Log("没有notify");
			return ;
		}
	}

    public void Test()
    {
    }

    public void TestHandler(Response res)
    {
        Debug.Log(res.value);
        var t = JsonUtil.DeserializeObject<TestCtrl[][]>(res.value);
        Debug.Log(t.Length);
        // Logs the outer length, then the length of each inner array.
        for(int i = 0; i < t.Length;i++)
        {
            Debug.Log(t[i].Length);
        }
        if(t!=null)
        {
            Debug.Log("!!!!!!");
        }
    }

}

public class ServerNotifyCtrl
{
    //新邮件
    public Dictionary<string, ServerSendMailFeedBack> notify_mail;
    //新私信
    public Dictionary<string, ServerMessageCtrl> notify_message;
    //大喇叭里有@
    public ServerYell[] yell;
    //加好友消息
    public Dictionary<string, FriendCtrl> notify_friend_request;

    //加完好友
    public Dictionary<string, FriendCtrl> notify_add_friend;
    //加任务
    public Dictionary<string, ServerCurrentQuestCtrl> add_quest_notify;
    //完成任务
    public string[] finish_quest_notify;
    //新的图鉴
    public Dictionary<string, string[]> almanac_notify;
    //解封副本
    public Dictionary<string, string> dungeon_allow;
    public int notify_explore_times;

    /// <summary>
    /// Logs on every construction, so each deserialized notification leaves one log line.
    /// </summary>
    public ServerNotifyCtrl()
    {
        Debug.Log("New Notify");
    }
}
