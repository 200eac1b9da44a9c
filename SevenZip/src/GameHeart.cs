/*
 * Runs the periodic notification heartbeat and the announcement fetch that follows it. Heart posts
 * to the logic server and reschedules itself every heartTime seconds, or retries after one second
 * while NetworkCtrl is busy. Update polls that request; when it completes, ProcessNotify parses
 * the reply and raises the matching events or shows confirm dialogs. SendBoard then starts the
 * announcement request, which LateUpdate polls and ProcessBoard merges into the bottom and top
 * board lists. Both requests share NetBase's header table, whose msg entry is bumped before each
 * send.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 通知心跳
/// </summary>
public class GameHeart : MonoBehaviour {
	public static GameHeart ins;
	/// <summary>
	/// Seconds between heartbeats; ChangeHeartTime replaces it and restarts the schedule.
	/// </summary>
	public float heartTime;
	private WWW heartWWW;
	private WWW boardWWW;
	/// <summary>
	/// Set after a heartbeat post so Update polls heartWWW; cleared on error or completion.
	/// </summary>
	public bool check;
	/// <summary>
	/// Set once the notify reply is processed so LateUpdate polls boardWWW for the announcement
	/// reply.
	/// </summary>
	public bool boardCheck;
	private float timeOut = 20;//超时时间20秒
	public bool  beginHeart=false; 
	private string url = string.Empty;
	private string boardUrl = string.Empty;
    /// <summary>
    /// Broadcast text from the last non-empty top_board_notify, with entries separated by
    /// underscores for GetRanInfo.
    /// </summary>
    public string upInfo;
    /// <summary>
    /// Rolling bottom-board texts kept by ProcessBoard, at most 30, oldest first.
    /// </summary>
    public List<string> systemBoards;
	/// <summary>
	/// Up to three top-board texts from the latest announcement reply, consumed front first by
	/// GetUpSystemBoard.
	/// </summary>
	public List<string> upSystemBoards;

	#region CallBack method
	/// <summary>
    /// 侵蚀已添加的委托
    /// </summary>
    public delegate void InfectAddNotifyCallBack(List<NotifyInfectNew> args);
    /// <summary>
    /// 侵蚀已找到的委托
    /// </summary>
    public delegate void InfectFinishNotifyCallBack(List<NotifyInfectNew> args);
	/// <summary>
	/// 有新邮件的通知
	/// </summary>
	public delegate void MailNotifyCallBack(int val);
	/// <summary>
	/// 有新私聊消息的通知
	/// </summary>
	public delegate void MeaageAddNotifyCallBack(int val);
    /// <summary>
    /// 好友邀请委托
    /// </summary>
    public delegate void FriendRequestNotifyCallBack(List<ServerFriendCtrl> args);
    /// <summary>
    /// 好友确认委托
    /// </summary>
    public delegate void FriendAddNotifyCallBack(List<int> args);
    /// <summary>
    /// 好友拒绝委托 
    /// </summary>
    public delegate void FriendRefusedNotifyCallBack(List<int> args);
    /// <summary>
    /// 好友删除委托
    /// </summary>
    public delegate void FriendDeleteNotifyCallBack(List<int> args);
    /// <summary>
    /// 收到谁发的送心邮件委托
    /// </summary>
    public delegate void EmailAddNotifyCallBack(List<ServerEmailInfoCtrl> args);
    /// <summary>
	/// 添加任务委托
	/// </summary>
	public delegate void QuestAddNotifyCallBack(int val);
	/// <summary>
	/// 完成任务委托
	/// </summary>
	public delegate void QuestFinishNotifyCallBack(int val);
    /// <summary>
	/// 图鉴时装更新委托
	/// </summary>
	public delegate void AlmanacNotifyCallBack(List<string> args);
    /// <summary>
    /// 副本开启委托
    /// </summary>
    public delegate void DungeonAllowNotifyCallBack(int val);
    /// <summary>
	/// 合成完成委托
	/// </summary>
	public delegate void MedalFinishNotifyCallBack(List<string> val);
    /// <summary>
    /// 充值信息委托
    /// </summary>
    /// <param name="pay"></param>
    public delegate void PayNotifyCallBack(List<PayNotify> pay);
    /// <summary>
    /// ProcessNotify raises an event only when its list in the reply is non-null and at least one
    /// handler is attached.
    /// </summary>
    public event InfectAddNotifyCallBack infectAddNotifyCallBack; 
    public event InfectFinishNotifyCallBack infectFinishNotifyCallBack; 
	public event MailNotifyCallBack mailNotifyCallBack; 
    public event EmailAddNotifyCallBack emailAddNotifyCallBack;
	public event MeaageAddNotifyCallBack meaageAddNotifyCallBack; 
    public event FriendRequestNotifyCallBack friendRequestNotifyCallBack;
    public event FriendAddNotifyCallBack friendAddNotifyCallBack; 
    public event FriendRefusedNotifyCallBack friendRefusedNotifyCallBack; 
    public event FriendDeleteNotifyCallBack friendDeleteNotifyCallBack; 
	public event QuestAddNotifyCallBack questAddNotifyCallBack;
	public event QuestFinishNotifyCallBack questFinishNotifyCallBack;
    public event AlmanacNotifyCallBack almanacNotifyCallBack;
    public event DungeonAllowNotifyCallBack dungeonAllowNotifyCallBack;
    public event MedalFinishNotifyCallBack medalFinishNotifyCallBack;
    public event PayNotifyCallBack payNotifyCallBack;

	#endregion

    void Awake () {
		ins = this;
		// Both lists are created here, so ProcessBoard and GetUpSystemBoard rely on Awake having
		// run first.
		systemBoards = new List<string>();
		upSystemBoards = new List<string>();
	}
	
	/// <summary>
	/// 心跳方法
	/// </summary>
	public void Heart()
	{
        url = NetBase.LogicUrl + "/heart/notify";
		beginHeart=true; 
		// Sending waits until NetworkCtrl's event and waiting lists are empty and no repost is
		// pending; otherwise Heart tries again in one second without posting.
		if (NetworkCtrl.m_EventList.Count == 0 && NetworkCtrl.m_WaitingList.Count == 0 && !NetworkCtrl.waitingPostAgain)
		{
			NetBase.msgID++;
			if (NetBase.hash.ContainsKey("msg"))
			{
				NetBase.hash["msg"] = NetBase.msgID;
			}
			else
			{
				NetBase.hash.Add("msg", NetBase.msgID);
			}
            try
            {
				WWWForm frm = new WWWForm();
				frm.AddField("1", "1");
				// The form carries one placeholder field so the request goes out as a POST with a
				// body.
				byte[] temp = frm.data;
				heartWWW = new WWW(url, temp, NetBase.hash);
			}
			catch
			{
				
			}
			check = true;
			// Each successful send queues the next beat, so the heartbeat keeps running once
			// started; ChangeHeartTime cancels and replaces this schedule.
			this.Invoke("Heart", heartTime);
		}
		else
		{
			Invoke("Heart", 1);
		}
	}
	//检测服务器和客户端链接时间
	void Update () {
		if (check)
		{
			//返回错误
			if (heartWWW.error!=null)
			{
				check = false;
				return;
			}
			
			//返回连接正常
			if (heartWWW.isDone)
			{
				ProcessNotify(heartWWW.text);
				check = false;
				// Announcements are fetched only after a heartbeat reply has been handled, so they
				// refresh at the heartbeat pace.
				boardCheck = true;
				SendBoard();
			}
		}
	}
	/// <summary>
	/// lateupdate
	/// </summary>
	void LateUpdate()
	{
		if (boardCheck)
		{
			//返回错误
			if (boardWWW.error != null)
			{
				boardCheck = false;
				return;
			}
			
			
			//返回连接正常
			if (boardWWW.isDone)
			{
				ProcessBoard(boardWWW.text);
				
				boardCheck = false;
			}
		}
	}
	/// <summary>
	/// 请求跑马灯信息
	/// </summary>
	void SendBoard()
	{
		boardUrl = NetBase.LogicUrl + "/announce/getannounce";
		// Unlike Heart, this sends without checking NetworkCtrl's queues, but it still takes its
		// own message number.
		NetBase.msgID++;
		if (NetBase.hash.ContainsKey("msg"))
		{
			NetBase.hash["msg"] = NetBase.msgID;
		}
		else
		{
			NetBase.hash.Add("msg", NetBase.msgID);
		}				
		try
		{    
			WWWForm frm = new WWWForm();
			frm.AddField("1", "1");
			byte[] temp = frm.data;
			boardWWW = new WWW(boardUrl, temp, NetBase.hash);
		}
		catch
		{
			
		}
	}
	void ProcessBoard(string val)
	{
        SystemMessage msg = JsonUtil.DeserializeObject<SystemMessage>(val);
        // Merge example: existing [A, B, C] and incoming bottom [B, D] find B at index 1, drop B
        // and C, then append both to give [A, B, D]. An incoming first text that is not already
        // held drops nothing.
        if (msg.bottom != null && msg.bottom.Count > 0 && msg.bottom[0] != null)
        {
            string first = msg.bottom[0].text;
            int index = systemBoards.IndexOf(first);
            if (index >= 0)
                systemBoards.RemoveRange(index, systemBoards.Count - index);
            for (int i = 0; i < msg.bottom.Count; i++)
            {
                if (msg.bottom[i] != null)
                {
                    systemBoards.Add(msg.bottom[i].text);
                }
            }
        }
		//超出30条自动清理
		if (systemBoards.Count > 30)
            systemBoards.RemoveRange(0, systemBoards.Count - 30);
		// The top list is rebuilt from each reply rather than merged.
		upSystemBoards.Clear();
        for (int i = 0; i < msg.top.Count; i++)
        {
            if (msg.top[i] != null)
            {
				//上面只接受三条信息
				if (upSystemBoards.Count == 3)	
					return;
                upSystemBoards.Add(msg.top[i].text);
            }
        }
	}
	/// <summary>
	/// 处理超时信息
	/// </summary>
	void ProcessTimeOut()
	{
		// Resends the heartbeat with no body under the same busy-network check, then restarts the
		// beat schedule from now; while the network is busy it retries itself each second.
		if (NetworkCtrl.m_EventList.Count == 0 && NetworkCtrl.m_WaitingList.Count == 0 && !NetworkCtrl.waitingPostAgain)
		{
			NetBase.msgID++;
			
			if (NetBase.hash.ContainsKey("msg"))
			{
				NetBase.hash["msg"] = NetBase.msgID;
			}
			else
			{
				NetBase.hash.Add("msg", NetBase.msgID);
			}
			try
			{
				heartWWW = new WWW(url, null, NetBase.hash);
			}
			catch
			{
				
			}
			
			// The message number is advanced again after the send, so the next request skips one
			// number.
			NetBase.msgID++;
			
			CancelInvoke("Heart");
			this.Invoke("Heart", heartTime);
		}
		else
		{
			Invoke("ProcessTimeOut", 1);
		}
	}
	
	void ProcessNotify(string val)
	{
		// The reply is cleaned by GameTools before the keyword search, and the extracted message
		// is cleaned again before JSON parsing.
		string cleanString = GameTools.cleanString(val);
		int error = 0;
		// A reply with no error field keeps code 0 and an empty message, and still takes the
		// NO_ERROR branch.
		string msg = string.Empty;
		if (cleanString.Contains("error"))
		{
			int indexError = cleanString.IndexOf("error");
			int indexMsg = cleanString.IndexOf("msg");
			int lastIndex = cleanString.LastIndexOf("tag");
			// The offsets fit text such as "error":0,"msg":{a},"tag". With error at index 0 and
			// msg at 10, the code starts at 7 with length 10-0-9=1. The message starts at 15 and,
			// with tag at 20, runs 20-10-7=3 characters, giving {a}.
			error = int.Parse(cleanString.Substring(indexError + 7, indexMsg - indexError - 9));
			msg = cleanString.Substring(indexMsg + 5, lastIndex - indexMsg - 7);
		}
		GameErrorType errorType = (GameErrorType)error;
		switch (errorType)
		{
			case GameErrorType.NO_ERROR:
				msg = GameTools.cleanString(msg);
				NotifyCtrl notifyCtrl = JsonUtil.DeserializeObject<NotifyCtrl>(msg);
				//服务器数据来做强制勇者推送提示
				if (notifyCtrl.infect_add_notify != null && infectAddNotifyCallBack != null)
				{
                    infectAddNotifyCallBack(notifyCtrl.infect_add_notify);
				}
				//服务器数据来做强制勇者推送提示
				if (notifyCtrl.infect_finish_notify != null && infectFinishNotifyCallBack != null)
				{
                    infectFinishNotifyCallBack(notifyCtrl.infect_finish_notify);	
				}
                //好友推送
                if (notifyCtrl.notify_friend_request != null && friendRequestNotifyCallBack != null)
                {
                    friendRequestNotifyCallBack(notifyCtrl.notify_friend_request);
                }
                //好友请求通过推送
                if (notifyCtrl.notify_add_friend != null && friendAddNotifyCallBack != null)
                {
                    friendAddNotifyCallBack(notifyCtrl.notify_add_friend);
                }
                //好友拒绝推送
                if (notifyCtrl.notify_refused_friend != null && friendRefusedNotifyCallBack != null)
                {
                    friendRefusedNotifyCallBack(notifyCtrl.notify_refused_friend);
                }
                //删除好友
                if (notifyCtrl.notify_delete_friend != null && friendDeleteNotifyCallBack != null)
                {
                    friendDeleteNotifyCallBack(notifyCtrl.notify_delete_friend);
                }
                //新邮件
                if (notifyCtrl.notify_add_email != null && emailAddNotifyCallBack != null)
                {
                    emailAddNotifyCallBack(notifyCtrl.notify_add_email);
                }
                //图鉴时装更新委托
                if (notifyCtrl.almanac_notify != null && almanacNotifyCallBack != null)
                {
                    almanacNotifyCallBack(notifyCtrl.almanac_notify);
                }
                //是否有合成的消息
                if (notifyCtrl.medal_finish_notify != null && medalFinishNotifyCallBack != null)
                {
                    medalFinishNotifyCallBack(notifyCtrl.medal_finish_notify);
                }
				//是否有大公告消息
                if (notifyCtrl.top_board_notify != null && !notifyCtrl.top_board_notify.Equals(string.Empty))
                {
					upInfo = notifyCtrl.top_board_notify;
                }
                //是否有支付消息
                if (notifyCtrl.pay_notify != null && payNotifyCallBack != null)
                {
                    payNotifyCallBack(notifyCtrl.pay_notify);
                }
                //签到已经可以返回
                if (notifyCtrl.op_singback_notify != null)
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10195));
                    GameUI_Con_Other_Confirm.Ins.InitObj();
                }
                //双倍返回
                if (notifyCtrl.op_double_notify != null)
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10194));
                    GameUI_Con_Other_Confirm.Ins.InitObj();
                }
                //首冲返回
                if (notifyCtrl.op_firstback_notify != null)
                {
                    GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10196));
                    GameUI_Con_Other_Confirm.Ins.InitObj();
                }
				break;
				default:
				break;
		}
	}

	/// <summary>
	/// 获取菱形框广播内容
	/// </summary>
	public string GetRanInfo()
	{
		// Random.Range with integers excludes the upper bound, so the index stays inside the
		// array; "a_b_c" returns a, b or c with equal chance.
		string[] tempHorInfo = upInfo.Split('_');
		int index = UnityEngine.Random.Range(0,tempHorInfo.Length);
		return tempHorInfo[index];
	}
	/// <summary>
	/// 可以修改心跳时间
	/// </summary>
	/// <param name="time"></param>
	public void ChangeHeartTime(float time)
	{
		// CancelInvoke with no name drops every pending Invoke on this component, including Heart
		// and ProcessTimeOut retries, before the new interval starts.
		base.CancelInvoke();
		this.heartTime = time;
		Invoke("Heart", time);
	}
	/// <summary>
	/// Takes the oldest top-board text and removes it, returning null once the list is empty.
	/// </summary>
	public string GetUpSystemBoard()
	{
		if (this.upSystemBoards.Count != 0)
		{
			string str = upSystemBoards[0];
			upSystemBoards.RemoveAt(0);
			return str;
		}
		else
			return null;
	}
}

/// <summary>
/// JSON shape of the notify message; ProcessNotify checks each field for null before acting on it.
/// </summary>
public class NotifyCtrl {
    /// <summary>
    /// 侵蚀推送信息
    /// </summary>
    public List<NotifyInfectNew> infect_add_notify;
    /// <summary>
    /// 侵蚀找到推送信息
    /// </summary>
    public List<NotifyInfectNew> infect_finish_notify;
    /// <summary>
    /// 新邮件推送
    /// </summary>
    public List<ServerEmailInfoCtrl> notify_add_email;
    /// <summary>
    /// 好友请求推送信息
    /// </summary>
    public List<ServerFriendCtrl> notify_friend_request;
    /// <summary>
    /// 好友请求通过推送信息
    /// </summary>
    public List<int> notify_add_friend;
    /// <summary>
    /// 好友拒绝通过推送信息
    /// </summary>
    public List<int> notify_refused_friend;
    /// <summary>
    /// 好友删除请求推送信息
    /// </summary>
    public List<int> notify_delete_friend;
    /// <summary>
    /// 时装是否需要更新，推送
    /// </summary>
    public List<string> almanac_notify;
    /// <summary>
    /// 合成状态返回
    /// </summary>
    public List<string> medal_finish_notify;
	/// <summary>
	/// 大广播返回
	/// </summary>
	public string top_board_notify;
    /// <summary>
    /// 支付返回结果
    /// </summary>
    public List<PayNotify> pay_notify;
    /// <summary>
    /// 签到返还通知数据
    /// </summary>
    public List<string> op_singback_notify;
    /// <summary>
    /// 返回双倍返回结果
    /// </summary>
    public List<string> op_double_notify;
    /// <summary>
    /// 返回首冲返回结果
    /// </summary>
    public List<string> op_firstback_notify;

}

/// <summary>
/// One payment result, passed as-is in the pay_notify list to payNotifyCallBack.
/// </summary>
public class PayNotify
{
    public int gem;
    public int vipLevel;
    public int vipCharge;
    public string orderId;
    public int type;
    public int score;
}

/// <summary>
/// 个人系统通知控制器
/// </summary>
public class SystemMessageCtrl
{
    /// <summary>
    /// 公告类型
    /// </summary>
    public int  type;
    /// <summary>
    /// 为公告服务器传送过来的参数
    /// </summary>
    public string[] content;
    /// <summary>
    /// Computed on each read from the type and server parameters through ClientSystemBoardData;
    /// this is the text ProcessBoard compares and stores.
    /// </summary>
    public string text
    {
        get {
          return  ClientSystemBoardData.Instance.GetFinalString(type, content);
        }
    }
}
/// <summary>
/// Announcement reply: top refills upSystemBoards with at most three entries, and bottom is merged
/// into systemBoards.
/// </summary>
public class SystemMessage
{
    public List<SystemMessageCtrl> top;
    public List<SystemMessageCtrl> bottom;
}
