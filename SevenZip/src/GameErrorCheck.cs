/*
 * Collects client error reports and posts them as JSON to a check-log endpoint. A scene object
 * sets the static ins in Awake. Callers then use AddCheck, which fills a CheckErrorCtrl with the
 * error, player and server ids and, once the session step is over, the LCookie value. It
 * serializes the pending list into checkArgs and starts SendCheck, which posts checkArgs as a
 * form.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GameErrorCheck : MonoBehaviour {
	
	public static GameErrorCheck ins;
	
	private List<CheckErrorCtrl> lists;
	
	private string checkArgs = string.Empty;
	
	void Awake () {
		ins = this;		
		lists = new List<CheckErrorCtrl>();
	}
	
	public void AddCheck(string error, int errorMsg ,string url)
	{
		CheckErrorCtrl con = new CheckErrorCtrl();
		con.error = error;
		con.url = url;
		con.errorMsg = errorMsg;
		
		if(ServerPlayer.Instance.data != null)
		{			
			con.playerId = int.Parse(ServerPlayer.Instance.data.playerId);
			con.serverId = NetBase.GetServerIndex();
		}
		else
		{
			con.playerId = -1;
			con.serverId = -1;
		}

		// When mbGetsessionOVer is false, hash is never assigned and stays null in the serialized
		// entry.
		if(NetworkCtrl.mbGetsessionOVer)
		{
			if(NetBase.hash.ContainsKey("LCookie"))
			{
				con.hash = NetBase.hash["LCookie"] as string;	//hash是字符串,type是object,要转成string
			}
			else
			{
				con.hash = "null";
			}
		}
		
		lists.Add(con);
		Debug.Log("Add CheckList---------------------->" + lists.Count);
		// An entry was just added, so this always holds: each call sends a one-entry list and
		// empties lists.
		if(lists.Count >= 1)
		{
			checkArgs = JsonUtil.SerializeObject(lists);
			Debug.Log("checkArgs : " + checkArgs);
			lists.Clear();
			// StartCoroutine runs SendCheck up to its first yield at once, so checkArgs is read
			// into the form before a later AddCheck can overwrite it.
			StartCoroutine("SendCheck");			
		}
	}

	IEnumerator SendCheck()
	{
		// Spaces are stripped before the JSON goes into the form.
		checkArgs = checkArgs.Replace(" ", string.Empty);			//替换空格

		//客户端子服专用接口
		string url = NetBase.CheckLogUrl + "/cardcdkeyserver/checklog/dopost";

		WWWForm form = new WWWForm();
		form.AddField("1","1");
		form.AddField("message", checkArgs);
		byte[] datas = form.data;
		// NetBase.hash is passed as the request headers.
		WWW www = new WWW(url, datas, NetBase.hash);
		yield return www;
		if(www.error != null)
		{
			Debug.Log("SendError : " + www.error);
		}
		else
		{
			Debug.Log("SendOK");
		}
	}
	
	void Update () {
	
	}
}

public class CheckErrorCtrl
{
	public int playerId;
	public int serverId;
	public string error;
	public string url;
	public int errorMsg;
	
	public string hash;
}
