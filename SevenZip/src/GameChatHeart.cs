/*
 * Requests a room's chat history from the chat server and passes the reply to ServerChat. LoadChat
 * sends only when NetworkCtrl has no queued or waiting traffic, and otherwise retries itself a
 * second later. Update polls the request each frame until it fails or finishes, then ProcessNotify
 * extracts the error code and message.
 */
using UnityEngine;

/// <summary>
/// 房间的Chat 信息
/// </summary>
public class GameChatHeart : MonoBehaviour {

	public static GameChatHeart ins;

	private WWW heartWWW;
	public bool check;
	private float timeOut = 20;//超时时间20秒
	private string url = string.Empty;
	private string chatRoom = string.Empty;
	void Awake () {
		ins = this;
	}
	
	/// <summary>
	/// 加载Chat 信息
	/// </summary>
	/// <param name="DesServerName">服务器名字</param>
	public void LoadChat(string DesServerName)
	{
		url = NetBase.ChatUrl + "/cardchatserver/load?room=" + DesServerName;
		// The room is stored before the busy check because RetryLoadChat reads it back when it
		// retries.
		chatRoom = DesServerName;
		if (NetworkCtrl.m_EventList.Count == 0 && NetworkCtrl.m_WaitingList.Count == 0 && !NetworkCtrl.waitingPostAgain)
		{
			// Every request carries a fresh message number in the shared header table.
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
				heartWWW = new WWW(url, temp, NetBase.hash);
			}
			catch
			{
				
			}
			check = true;
		}
		else
		{
			Invoke("RetryLoadChat", 1);
		}
	}

	private void RetryLoadChat()
	{
		LoadChat(chatRoom);
	}
	
	// Update is called once per frame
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
			}
		}
	}
	
	void ProcessNotify(string val)
	{
	
		int error = 0;
		string msg = string.Empty;
		// A reply with no error field keeps code 0, so ServerChat is still called, with an empty
		// message.
		if (val.Contains("error"))
		{
			int indexError = val.IndexOf("error");
			int indexMsg = val.IndexOf("msg");
			int lastIndex = val.LastIndexOf("tag");
			error = int.Parse(val.Substring(indexError + 7, indexMsg - indexError - 9));
			msg = val.Substring(indexMsg + 5, lastIndex - indexMsg - 7);
		}
		GameErrorType errorType = (GameErrorType)error;
		switch (errorType)
		{
			case GameErrorType.NO_ERROR:
				ServerChat.Instance.LoadChatInfoHandler(msg);
				break;
			default:
				break;
		}
	}
}
