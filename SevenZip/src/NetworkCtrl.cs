using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Queue of the requests built by ServerHelper. Posts are sent one at a time, in the order they
/// were made, so a reply always reaches its handler before the next request goes out.
/// NetworkGameObject calls UpdateHandler every frame.
/// </summary>
public class NetworkCtrl
{
	public class NetworkEvent
	{
		public PostParam param;
		public ResponseHandler handler;
		public int msgID;
		public WWW www;
	}

	/// <summary>
	/// Posts not yet sent.
	/// </summary>
	public static List<NetworkEvent> m_EventList = new List<NetworkEvent>();
	/// <summary>
	/// The post that was sent and waits for its reply.
	/// </summary>
	public static List<NetworkEvent> m_WaitingList = new List<NetworkEvent>();
	/// <summary>
	/// Set while a failed send waits to be posted again.
	/// </summary>
	public static bool waitingPostAgain = false;
	/// <summary>
	/// Set once the session request has been answered; later requests carry its cookie.
	/// </summary>
	public static bool mbGetsessionOVer = false;

	//失败后再次发送的等待时间
	private static float postAgainTime = 2f;
	private static float postAgainAt;

	public static void Init()
	{
		m_EventList.Clear();
		m_WaitingList.Clear();
		waitingPostAgain = false;
	}

	public static void Post(PostParam param, ResponseHandler handler)
	{
		NetworkEvent e = new NetworkEvent();
		e.param = param;
		e.handler = handler;
		m_EventList.Add(e);
	}

	public static void UpdateHandler()
	{
		if (m_WaitingList.Count > 0)
		{
			CheckWaiting();
			return;
		}
		if (m_EventList.Count == 0)
			return;

		NetworkEvent e = m_EventList[0];
		m_EventList.RemoveAt(0);
		// The id is taken once; a post sent again keeps it, so the server can tell a repeat.
		NetBase.msgID++;
		e.msgID = NetBase.msgID;
		Send(e);
	}

	private static void Send(NetworkEvent e)
	{
		NetworkUtil.Post(e.msgID, out e.www, e.param.GetBytes(), e.param.GetParamString());
		m_WaitingList.Add(e);
	}

	private static void CheckWaiting()
	{
		NetworkEvent e = m_WaitingList[0];
		if (waitingPostAgain)
		{
			if (Time.realtimeSinceStartup >= postAgainAt)
			{
				waitingPostAgain = false;
				m_WaitingList.RemoveAt(0);
				Send(e);
			}
			return;
		}
		if (!e.www.isDone)
			return;

		if (e.www.error != null)
		{
			//发送失败，保留请求，稍后再发
			Debug.Log("Post error:" + e.www.error + " " + e.param.GetParamString());
			e.www.Dispose();
			waitingPostAgain = true;
			postAgainAt = Time.realtimeSinceStartup + postAgainTime;
			return;
		}

		string responseText = e.www.text;
		byte[] bytes = e.www.bytes;
		e.www.Dispose();
		m_WaitingList.RemoveAt(0);

		Response res = PackageModel.GetResponse(responseText, bytes);
		res.args = e.param.GetArgs();
		if (e.param.GetParamString().Contains("login/getsession"))
		{
			// The session id is the reply; it goes out with every later request.
			NetBase.hash["LCookie"] = res.value;
			mbGetsessionOVer = true;
		}
		if (e.handler != null)
			e.handler(res);
	}
}
