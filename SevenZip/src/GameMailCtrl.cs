/*
 * Holds one conversation partner's profile, their mails keyed by mail id, and the newest of them
 * as recently_Mail. It is built either from a full server mail record (Init) or from a single
 * new-mail notice (InitNew). Both ask ServerImage to load the partner's icon when no image is
 * cached.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMailCtrl
{
	public string name;

	public int level;

	public string roleid;

	public int last_login;

	public string avatar_id;

	public SexType sex;

	public ServerMailContextCtrl recently_Mail;

	public Dictionary<string, ServerMailContextCtrl> Dic_Mail;

	/// <summary>
	/// Falls back to the shared default icon until an image for roleid is in ServerImage's cache.
	/// </summary>
	public Texture icon
	{
		get
		{
			if (ServerImage.Instance.imageDic.ContainsKey(roleid))
			{
				return ServerImage.Instance.imageDic[roleid];
			}
			return ServerImage.Instance.defultIcon;
		}
	}

	/// <summary>
	/// recently_Mail starts as the first mail and is replaced by any later one with a larger
	/// send_time; with no mails it stays null. Duplicate mail ids make Dictionary.Add throw. Any
	/// sex value other than "male" maps to SexType.F.
	/// </summary>
	public void Init(ServerMailCtrl ctrl, string roleid)
	{
		Dic_Mail = new Dictionary<string, ServerMailContextCtrl>();
		if (ctrl.mail.Length > 0)
		{
			recently_Mail = ctrl.mail[0];
		}
		ServerMailContextCtrl[] mail = ctrl.mail;
		foreach (ServerMailContextCtrl serverMailContextCtrl in mail)
		{
			Dic_Mail.Add(serverMailContextCtrl.id, serverMailContextCtrl);
			if (recently_Mail.send_time < serverMailContextCtrl.send_time)
			{
				recently_Mail = serverMailContextCtrl;
			}
		}
		name = ctrl.name;
		level = ctrl.level;
		last_login = ctrl.last_login;
		avatar_id = ctrl.avatar_id;
		this.roleid = roleid;
		sex = ((!ctrl.sex.Equals("male")) ? SexType.F : SexType.M);
		if (ServerImage.Instance.GetImage(this.roleid, avatar_id) == null)
		{
			ServerImage.Instance.LoadIcon(this.roleid);
		}
	}

	public void InitNew(ServerSendMailFeedBack feed)
	{
		Dic_Mail = new Dictionary<string, ServerMailContextCtrl>();
		recently_Mail = feed.new_mail;
		Dic_Mail.Add(feed.new_mail.id, feed.new_mail);
		name = feed.name;
		level = feed.level;
		avatar_id = feed.avatar_id;
		roleid = feed.roleid;
		sex = ((!feed.sex.Equals("male")) ? SexType.F : SexType.M);
		if (ServerImage.Instance.GetImage(roleid, avatar_id) == null)
		{
			ServerImage.Instance.LoadIcon(roleid);
		}
	}

	private void LoadImageOKCallBack(string roleId)
	{
		if (roleId.Equals(roleid))
		{
		}
	}

	private void LoadImageErrorCallBack(GameErrorType error, string roleId)
	{
		ServerImage.Instance.LoadIcon(roleid);
	}

	/// <summary>
	/// Picks the mail with the largest send_time, starting from 0; on a tie the first one
	/// enumerated wins. If all send_time values are 0 or less, recently_Mail is left unchanged.
	/// </summary>
	public void ResetRecentlyMail()
	{
		if (Dic_Mail.Count > 0)
		{
			int latestSendTime = 0;
			foreach (ServerMailContextCtrl value in Dic_Mail.Values)
			{
				if (value.send_time > latestSendTime)
				{
					latestSendTime = value.send_time;
					recently_Mail = value;
				}
			}
		}
	}
}
