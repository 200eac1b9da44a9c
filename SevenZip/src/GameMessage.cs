/*
 * Holds the player's message board as a singleton on top of ServerMessage: requests go to the
 * server, and the private handlers wired in Init update messageList and pass each result on
 * through this class's own events. InitGameData copies every ServerMessageCtrl from
 * ServerMessage.dic into messageList in ascending create_time order by insertion. Messages pushed
 * later through RefeshCallBack are appended at the end. GameMessageCtrl and GameOtherPlayerCtrl
 * look up their icons from ServerImage on each read and fall back to its default icon. A
 * friend-visit reply becomes a new GameOtherPlayerCtrl in visitFriend.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GameMessage : GameBase
{
	
	public delegate void GameGetNewMessageCallBack(List<ServerMessageCtrl> ctrl);

	public delegate void ClientDeleteMessageOKCallBack(string deleteMessageID);
	
	public delegate void ClientSendNewMessageOKCallBack();
	
	public delegate void ClientSendNewMessageErrorCallBack(GameErrorType type);
	
	public delegate void ClientAddBanMessageOKCallBack();
	
	public delegate void ClientAddBanMessageErrorCallBack(GameErrorType type);
	
	public delegate void ClientCheckMessageOKCallBack();
	public delegate void GameVisitFriendCallBack();
	
	public event GameGetNewMessageCallBack gameGetNewMessageCallBack;
	
	public event GameVisitFriendCallBack gameVisitFriendCallBack;
	
	public event ClientDeleteMessageOKCallBack clientDeleteMessageOKCallBack;
	
	public event ClientSendNewMessageOKCallBack clientSendNewMessageOKCallBack;
	
	public event ClientSendNewMessageErrorCallBack clientSendNewMessageErrorCallBack;
	
	public event ClientAddBanMessageOKCallBack clientAddBanMessageOKCallBack;
	
	public event ClientAddBanMessageErrorCallBack clientAddBanMessageErrorCallBack;
	
	public event ClientCheckMessageOKCallBack clientCheckMessageOKCallBack;
	
	
	public List<GameMessageCtrl> messageList;
	
	public GameOtherPlayerCtrl visitFriend;
	
	private GameMessage()
	{
	}
	
	private static GameMessage instance;
	public static GameMessage Instance
	{
		get 
		{
			if (instance == null) 
			{
				instance = new GameMessage();
			}
			return instance;
		}
	}
	
	public override void Init ()
	{
		base.Init ();
		messageList = new List<GameMessageCtrl>();
		// Handlers are added on every call, so Init should run once; a second call would deliver
		// each server reply to its handler twice.
		InitCallBack();
	}
		
	public override void InitGameData ()
	{
		InitGameMessage();
	}
	
	
	
	private void InitCallBack()
	{
		
		ServerMessage.Instance.serverSendNewMessageOKCallBack += SendGameMessageOKCallBack;
		ServerMessage.Instance.serverSendNewMessageErrorCallBack += SendGameMessageErrorCallBack;
		ServerMessage.Instance.serverDeleteMessageOKCallBack += DeleteGameMessageOKCallBack;
		ServerMessage.Instance.serverCheckMessageOKCallBack += CheckNewMessageOKCallBack;
		ServerMessage.Instance.serverAddBanMessageOKCallBack += AddBanListOKCallBack;
		ServerMessage.Instance.serverAddBanMessageErrorCallBack += AddBanListErrorCallBack;
		
		ServerMessage.Instance.serverRefeshCallBack += RefeshCallBack;
		ServerMessage.Instance.serverVisitFriendOKCallBack += VisitFriendOKCallBack;
		
	}
	
	private void InitGameMessage()
	{
		Dictionary<string,ServerMessageCtrl> smc = ServerMessage.Instance.dic;
		foreach(string key in smc.Keys)
		{
			ServerMessageCtrl temp = smc[key];
			
			GameMessageCtrl gmc = new GameMessageCtrl();
			gmc.id = temp.id;
			gmc.name = temp.name;
			gmc.level = temp.level;
			gmc.roleid = temp.roleid;
			gmc.create_time = temp.send_time;
			gmc.last_login = temp.last_login;
			gmc.avatar_id = temp.avatar_id;
			gmc.message = temp.message;
			gmc.sex = (SexType)temp.sex;
			Texture image = ServerImage.Instance.GetImage(gmc.roleid, gmc.avatar_id);
			
			if(messageList.Count == 0)
			{
				messageList.Add(gmc);
			}
			else
			{
				bool ifInsert = false;
				// Inserts before the first strictly newer message, so equal times keep arrival
				// order, e.g. times [5,9] with a new 7 give [5,7,9], and a new 9 goes after the
				// existing 9.
				for(int i = 0; i < messageList.Count; i++)
				{
					if(gmc.create_time < messageList[i].create_time)
					{
						messageList.Insert(i,gmc);
						ifInsert = true;
						break;
					}
				}
				if(!ifInsert)
				{
					messageList.Add(gmc);
				}
			}
		}
	}
	
	
	public void DeleteGameMessage(int id)
	{
		ServerMessage.Instance.DeleteMessage(id);
	}
	
	private void DeleteGameMessageOKCallBack(string deleteMessageID)
	{
		// The id comes back as text and is parsed to match the int ids, so non-numeric text
		// throws; listeners are notified even when no local message had that id.
		int id = int.Parse(deleteMessageID);
		GameMessageCtrl gmc = messageList.Find((GameMessageCtrl gm) =>{return (gm.id == id);});
		if(gmc != null)
		{
			UnityEngine.Debug.Log("gameMessage delete Message:" + gmc.id);
			messageList.Remove(gmc);	
		}
		if(clientDeleteMessageOKCallBack != null)
		{
			clientDeleteMessageOKCallBack(deleteMessageID);
		}
	}
	
	public void SendGameMessage(int id,string message)
	{
		ServerMessage.Instance.SendMessage(id, message);
	}
	
	
	private void SendGameMessageOKCallBack()
	{
		if(clientSendNewMessageOKCallBack != null)
		{
			clientSendNewMessageOKCallBack();
		}
	}
	
	private void SendGameMessageErrorCallBack(GameErrorType type)
	{
		if(clientSendNewMessageErrorCallBack != null)
		{
			clientSendNewMessageErrorCallBack(type);
		}
	}
	
	public void AddBanList(int roleId)
	{
		ServerMessage.Instance.AddBanList(roleId);
	}
	
	private void AddBanListOKCallBack()
	{
		if(clientAddBanMessageOKCallBack != null)
		{
			clientAddBanMessageOKCallBack();
		}
	}
	
	private void AddBanListErrorCallBack(GameErrorType type)
	{
		if(clientAddBanMessageErrorCallBack != null)
		{
			clientAddBanMessageErrorCallBack(type);
		}
	}
	
	
	public void CheckNewMessage()
	{
		ServerMessage.Instance.ServerCheckMessage();
	}
	
	private void CheckNewMessageOKCallBack()
	{
		if(clientCheckMessageOKCallBack != null)
		{
			clientCheckMessageOKCallBack();
		}
	}
	
	
	
	
	
	/// <summary>
	/// Appends without sorting, so pushed messages follow the loaded ones whatever their send time.
	/// </summary>
	public void AddNewMessage(string key,ServerMessageCtrl Message)
	{
		
		GameMessageCtrl gmc = new GameMessageCtrl();
		gmc.id = Message.id;
		gmc.name = Message.name;
		gmc.level = Message.level;
		gmc.roleid = Message.roleid;
		gmc.create_time = Message.send_time;
		gmc.last_login = Message.last_login;
		gmc.avatar_id = Message.avatar_id;
		gmc.message = Message.message;
		gmc.sex = (SexType)Message.sex;
		
		
		if(gmc.icon == null)
		{
			ServerImage.Instance.loadDic.Add(gmc.roleid, gmc.icon);
			if(ServerImage.Instance.loadDic.Keys.Count == 0)
			{
				ServerImage.Instance.LoadIcon(gmc.roleid);
			}
		}
		
		messageList.Add(gmc);
	}
	
	
	/// <summary>
	/// Adds every pushed message first, then hands the same server list to listeners.
	/// </summary>
	public void RefeshCallBack(List<ServerMessageCtrl> ctrl)
	{
		foreach(ServerMessageCtrl Message in ctrl)
		{
			AddNewMessage(string.Empty, Message);
		}
		
		if(gameGetNewMessageCallBack != null)
		{
			
			gameGetNewMessageCallBack(ctrl);
		}
	}
	
	public void VisitFriendOKCallBack (VisitFriendFeedBack feed)
	{
		// Each reply builds a new object, replacing any earlier visitFriend.
		visitFriend = new GameOtherPlayerCtrl();
		
		visitFriend.Init(feed);
		if(gameVisitFriendCallBack != null)
		{
			gameVisitFriendCallBack();
		}
	}
}




public class GameMessageCtrl
{
	
	public int id;
	public string name;
	public int level;
	public string roleid;
	public int create_time;
	public int last_login;
	public string avatar_id;
	public string message;
	public SexType sex;
	

	/// <summary>
	/// Resolved on each read, so once ServerImage holds an image for roleid it is returned instead
	/// of the default icon.
	/// </summary>
	public Texture icon
	{
		get
		{
			if(ServerImage.Instance.imageDic.ContainsKey(roleid))
			{
				return ServerImage.Instance.imageDic[roleid];
			}
			else
			{
				return ServerImage.Instance.defultIcon;
			}
		}
	}
}

public class GameOtherPlayerCtrl
{

	public string name;
	public string roleid;
	public int level;
	public SexType sex;
	public int vip;
	/// <summary>
	/// Friend's messages keyed by message id as text; Init throws on a repeated id, because
	/// Dictionary.Add rejects duplicate keys.
	/// </summary>
	public Dictionary<string,GameMessageCtrl> Dic_FriendMessage;
	
	public Texture icon
	{
		get
		{
			if(ServerImage.Instance.imageDic.ContainsKey(roleid))
			{
				return ServerImage.Instance.imageDic[roleid];
			}
			else
			{
				
				return ServerImage.Instance.defultIcon;
				
			}
		}
	}
	
	public void Init (VisitFriendFeedBack feed)
	{
		Dic_FriendMessage = new Dictionary<string, GameMessageCtrl>();
		
		foreach (ServerMessageCtrl message in feed.message.Values) {
			GameMessageCtrl gmCtrl = new GameMessageCtrl();
			gmCtrl.id = message.id;
			gmCtrl.name = message.name;
			gmCtrl.level = message.level;
			gmCtrl.roleid = message.roleid;
			gmCtrl.create_time = message.send_time;
			gmCtrl.avatar_id = message.avatar_id;
			gmCtrl.sex = (SexType)message.sex;
			gmCtrl.message = message.message;
			
			this.Dic_FriendMessage.Add(gmCtrl.id.ToString(), gmCtrl);
		}
		this.roleid = feed.roleid;
		this.level = feed.level;
		this.name = feed.name;
		this.vip = feed.vip_level;
		// Only the exact string "male" maps to 1; any other value maps to 0, and the number is
		// then cast to SexType.
		this.sex = (SexType)(feed.gender.Equals("male")?1:0);
	}
}
