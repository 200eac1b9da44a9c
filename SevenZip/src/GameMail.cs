/*
 * Keeps the client's mail inbox, grouped by conversation partner role id, plus a count of mails
 * newer than the last time the inbox was viewed. Init creates the dictionaries and subscribes to
 * ServerMail, and InitGameData then fills DicMail from ServerMail.Instance.dic. Send and delete
 * requests go to ServerMail. Its success events come back to DeleteOnceMailOK, DeletePlayerMailOK
 * and AddNewMailCallBack, which edit DicMail before raising this class's events. The last-viewed
 * time is stored in PlayerPrefs per player id, in seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameMail : GameBase
{
	public delegate void GameGetNewMailCallBack(Dictionary<string, GameMailCtrl> newPlayerMail);

	public delegate void GameDeleteOnceMailOKCallBack(string roleId, string mailId);

	public delegate void GameDeleteOnceMailResetCallBack(string roleId, string mailId);

	public delegate void GameDeletePlayerMailOKCallBack(string roleId);

	private static GameMail instance;

	public int NewMailCount;

	public Dictionary<string, GameMailCtrl> DicMail;

	public Dictionary<string, GameMailCtrl> newPlayerMail;

	public static GameMail Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GameMail();
			}
			return instance;
		}
	}

	public event GameGetNewMailCallBack gameGetNewMailCallBack;

	public event GameDeleteOnceMailOKCallBack gameDeleteOnceMailOKCallBack;

	public event GameDeleteOnceMailResetCallBack gameDeleteOnceMailResetCallBack;

	public event GameDeletePlayerMailOKCallBack gameDeletePlayerMailOKCallBack;

	private GameMail()
	{
	}

	/// <summary>
	/// Adds only conversations not yet in DicMail, so running it again neither duplicates entries
	/// nor recounts their mails. Each mail with send_time after the stored last-viewed time adds
	/// one to NewMailCount. PlayerPrefs.GetInt returns 0 for a missing key, so on first use every
	/// mail with a positive send_time counts. NewMailCount is not reset here.
	/// </summary>
	public void InitGameMail()
	{
		int lastMailTime = PlayerPrefs.GetInt("MailLastTime" + GamePlayer.Instance.data.playerId);
		Dictionary<string, ServerMailCtrl> dic = ServerMail.Instance.dic;
		foreach (string key in ServerMail.Instance.dic.Keys)
		{
			if (!DicMail.ContainsKey(key))
			{
				ServerMailCtrl mailCtrl = dic[key];
				GameMailCtrl gameMailCtrl = new GameMailCtrl();
				gameMailCtrl.Init(mailCtrl, key);
				DicMail.Add(key, gameMailCtrl);
				foreach (ServerMailContextCtrl value in gameMailCtrl.Dic_Mail.Values)
				{
					if (value.send_time > lastMailTime)
					{
						NewMailCount++;
					}
				}
			}
		}
	}

	public override void Init()
	{
		base.Init();
		DicMail = new Dictionary<string, GameMailCtrl>();
		newPlayerMail = new Dictionary<string, GameMailCtrl>();
		InitCallBack();
	}

	public override void InitGameData()
	{
		InitGameMail();
	}

	public void InitCallBack()
	{
		ServerMail.Instance.serverDeleteOnceMailOKCallBack += DeleteOnceMailOK;
		ServerMail.Instance.serverDeletePlayerMailOKCallBack += DeletePlayerMailOK;
		ServerMail.Instance.serverGetNewMailCallBack += AddNewMailCallBack;
	}

	/// <summary>
	/// Deleting a conversation's last mail drops the whole conversation and raises the
	/// player-deleted event. Otherwise, deleting its newest mail recomputes recently_Mail and
	/// raises the reset event. The once-deleted event is raised in every case, even for unknown
	/// role or mail ids.
	/// </summary>
	public void DeleteOnceMailOK(string roleId, string mailId)
	{
		if (DicMail.ContainsKey(roleId))
		{
			GameMailCtrl gameMailCtrl = DicMail[roleId];
			if (gameMailCtrl.Dic_Mail.ContainsKey(mailId))
			{
				gameMailCtrl.Dic_Mail.Remove(mailId);
				if (gameMailCtrl.Dic_Mail.Count < 1)
				{
					DicMail.Remove(roleId);
					if (this.gameDeletePlayerMailOKCallBack != null)
					{
						this.gameDeletePlayerMailOKCallBack(roleId);
					}
				}
				else if (mailId.Equals(gameMailCtrl.recently_Mail.id))
				{
					gameMailCtrl.ResetRecentlyMail();
					if (this.gameDeleteOnceMailResetCallBack != null)
					{
						this.gameDeleteOnceMailResetCallBack(roleId, mailId);
					}
				}
			}
		}
		if (this.gameDeleteOnceMailOKCallBack != null)
		{
			this.gameDeleteOnceMailOKCallBack(roleId, mailId);
		}
	}

	public void DeletePlayerMailOK(string roleId)
	{
		if (DicMail.ContainsKey(roleId))
		{
			DicMail.Remove(roleId);
		}
		if (this.gameDeletePlayerMailOKCallBack != null)
		{
			this.gameDeletePlayerMailOKCallBack(roleId);
		}
	}

	public void CleckMail()
	{
		ServerMail.Instance.ServerCheckMail();
	}

	/// <summary>
	/// Marks the inbox as read: the count goes to zero, and the current time, truncated to whole
	/// seconds in an int, becomes the new threshold.
	/// </summary>
	public void NewMailTimeUpDate()
	{
		NewMailCount = 0;
		TimeSpan nowTimeSpan = PELTERIA_Helper.GetNowTimeSpan();
		PlayerPrefs.SetInt("MailLastTime" + GamePlayer.Instance.data.playerId, (int)nowTimeSpan.TotalSeconds);
	}

	public void SendMail(int friendId, string mail)
	{
		ServerMail.Instance.SendMail(friendId, mail);
	}

	public void DeleteOnceMail(string roleId, string mailId)
	{
		ServerMail.Instance.DeleteOnceMail(roleId, mailId);
	}

	public void DeletePlayerMail(string roleId)
	{
		ServerMail.Instance.DeletePlayerMail(roleId);
	}

	/// <summary>
	/// newPlayerMail is cleared first, so listeners receive only this batch's mails, grouped per
	/// role. For a known role the mail is added to DicMail and becomes recently_Mail if it is
	/// newer; the batch entry is a separate GameMailCtrl holding just the new mails. For an unknown
	/// role, one GameMailCtrl is created and stored in both dictionaries.
	/// </summary>
	private void AddNewMailCallBack(Dictionary<string, ServerSendMailFeedBack> args)
	{
		int lastMailTime = PlayerPrefs.GetInt("MailLastTime" + GamePlayer.Instance.data.playerId);
		newPlayerMail.Clear();
		foreach (ServerSendMailFeedBack value in args.Values)
		{
			if (DicMail.ContainsKey(value.roleid))
			{
				if (!DicMail[value.roleid].Dic_Mail.ContainsKey(value.new_mail.id))
				{
					ServerMailContextCtrl new_mail = value.new_mail;
					DicMail[value.roleid].Dic_Mail.Add(new_mail.id, new_mail);
					if (DicMail[value.roleid].recently_Mail == null || new_mail.send_time > DicMail[value.roleid].recently_Mail.send_time)
					{
						DicMail[value.roleid].recently_Mail = DicMail[value.roleid].Dic_Mail[new_mail.id];
					}
					if (newPlayerMail.ContainsKey(value.roleid))
					{
						if (!newPlayerMail[value.roleid].Dic_Mail.ContainsKey(new_mail.id))
						{
							newPlayerMail[value.roleid].Dic_Mail.Add(new_mail.id, new_mail);
						}
						// Leaves this iteration early, so the NewMailCount check below does not
						// run for this mail.
						continue;
					}
					GameMailCtrl gameMailCtrl = new GameMailCtrl();
					gameMailCtrl.InitNew(value);
					newPlayerMail.Add(gameMailCtrl.roleid, gameMailCtrl);
				}
			}
			else
			{
				GameMailCtrl gameMailCtrl = new GameMailCtrl();
				gameMailCtrl.InitNew(value);
				DicMail.Add(gameMailCtrl.roleid, gameMailCtrl);
				newPlayerMail.Add(gameMailCtrl.roleid, gameMailCtrl);
			}
			// A mail counts as unread only if it is newer than the last-viewed time and was not
			// sent by the local player, whose id is compared as a string.
			if (value.new_mail.send_time > lastMailTime && value.new_mail.roleid != GamePlayer.Instance.data.playerId.ToString())
			{
				NewMailCount++;
			}
		}
		if (this.gameGetNewMailCallBack != null)
		{
			this.gameGetNewMailCallBack(newPlayerMail);
		}
	}

	private void IconRightCallBack()
	{
	}
}
