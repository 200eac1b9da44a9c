/*
 * Loads the notice data into one lazily created instance. LoadConfig reads the list of boards into
 * boards and then the content dictionary into infos. Each asset is first checked with
 * GameTools.MD5Right. A failed check shows the re-login dialog and calls InitCallBack, and a
 * failure on the first asset means the second is never read.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientBoard : ClientDataBase
{
	private string configKeyBoard;

	private string configKeyInfo;

	public ClientBoardCtrl[] boards;

	public Dictionary<string, ClientBoardInfoCtrl> infos;

	private static ClientBoard instance;

	public static ClientBoard Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ClientBoard();
			}
			return instance;
		}
	}

	private ClientBoard()
	{
	}

	/// <summary>
	/// LoadConfig reads both keys, so this must run before it.
	/// </summary>
	public override void Init()
	{
		InitData.Instance.clientDataList.Add(this);
		configKeyBoard = "notice_md5";
		configKeyInfo = "notice_content_md5";
	}

	public override void LoadConfig()
	{
		TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKeyBoard);
		if (!GameTools.MD5Right(configKeyBoard, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
			return;
		}
		boards = JsonUtil.DeserializeObject<ClientBoardCtrl[]>(textAsset.text);
		textAsset = (TextAsset)InitData.Instance.bundle.Load(configKeyInfo);
		if (!GameTools.MD5Right(configKeyInfo, textAsset.text))
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
			InitCallBack();
		}
		else
		{
			infos = JsonUtil.DeserializeObject<Dictionary<string, ClientBoardInfoCtrl>>(textAsset.text);
		}
	}
}
