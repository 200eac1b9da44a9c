/*
 * Server picker of the title screen. Init shows the saved server, or else the last one, in the
 * header labels, and builds one table row per NetBase.serverList entry on its first run only.
 * ClickConfirm saves the picked row's server id as ServerIndex and raises serverConfirmCallBack
 * with that server, which GameUI_Title uses to switch NetBase.BaseUrl.
 */
using UnityEngine;

public class GameUI_Title_ServerList : GameUI 
{
	[SerializeField]
	public UITable table;
	
	[SerializeField]
	public GameObject baseCtrl;
	
	[SerializeField]
	public UILabel serverIndex;
	
	[SerializeField]
	public UILabel serverName;
	
	[SerializeField]
	public UILabel serverState;
	
	public delegate void ServerConfirmCallBack(ServerList server);
	
	public event ServerConfirmCallBack serverConfirmCallBack;
	

	void Awake()
	{
		
	}
	
	public override void Init()
	{
		if(PlayerPrefs.HasKey("ServerIndex"))
		{
			int serverindex = PlayerPrefs.GetInt("ServerIndex");
			
			if(NetBase.serverDic.ContainsKey(serverindex))
			{
				serverIndex.text = serverindex.ToString() + " Service";
				serverName.text = NetBase.serverDic[serverindex].FinalName;
				ServerStateType state = (ServerStateType)NetBase.serverDic[serverindex].status;
				serverState.text = GameTools.GetServerState(state);
			}
			else
			{
				// Unlike the login panel, a saved id missing from serverDic is not replaced in
				// PlayerPrefs here.
				ServerList server = NetBase.serverList[NetBase.serverList.Count-1];
				serverIndex.text = server.serverId.ToString() + " Service";
				serverName.text = server.FinalName;
				ServerStateType state = (ServerStateType)server.status;
				serverState.text = GameTools.GetServerState(state);
			}
		}
		else
		{
			ServerList server = NetBase.serverList[NetBase.serverList.Count-1];
			serverIndex.text = server.serverId.ToString() + " Service";
			serverName.text = server.FinalName;
			ServerStateType state = (ServerStateType)server.status;
			serverState.text = GameTools.GetServerState(state);
		}
		
		
		// Rows are built once; later Init calls only refresh the header, so servers added to the
		// list afterward get no row.
		if(table.transform.childCount != 0)
		{
			return;
		}
		
		int temp = NetBase.serverList.Count;
		
		//降序,从高到低
		for(int i = 0;i< NetBase.serverList.Count;i++)
		{
			ServerList server = NetBase.serverList[i];
			GameObject ctrlObj = (GameObject)Instantiate(baseCtrl);
			GameUI_Title_ServerListCtrl ctrl = ctrlObj.GetComponent<GameUI_Title_ServerListCtrl>();
			ctrl.server = server;
			ctrl.Init();
			// Names count down from the list length: with 3 servers, entries 0, 1 and 2 become
			// Ctrl3, Ctrl2 and Ctrl1.
			ctrlObj.name = "Ctrl" + (temp-i).ToString();
			ctrlObj.transform.parent = table.gameObject.transform;
			ctrlObj.transform.localPosition = new Vector3(0,0,-10);
			ctrlObj.SetActive(true);
		}
		// Asks the UITable to lay out the new rows.
		table.repositionNow = true;
		
	}
	
	public override void OpenUI(GameUIType _type)
	{
		this.transform.GetChild(0).gameObject.SetActive(true); //父物体
	}
	
	public override void CloseUI(GameUIType type)
	{
        this.transform.GetChild(0).gameObject.SetActive(false); //父物体
	}
	
	public void ClickConfirm(GameObject obj)
	{
		GameUI_Title_ServerListCtrl ctrl = obj.GetComponent<GameUI_Title_ServerListCtrl>();
		PlayerPrefs.SetInt("ServerIndex",ctrl.server.serverId);
		PlayerPrefs.Save();
		if(serverConfirmCallBack != null)
		{
			serverConfirmCallBack(ctrl.server);
		}
	}
}
