/*
 * Row of the server list; Init copies server's id with an S suffix, its name and its state text,
 * so server must be set first.
 */
using UnityEngine;

public class GameUI_Title_ServerListCtrl : MonoBehaviour
{
	public ServerList server;

	[SerializeField]
	public UILabel index;

	[SerializeField]
	public UILabel name;

	[SerializeField]
	public UILabel state;

	public void Init()
	{
		index.text = server.serverId.ToString() + "S";
		name.text = server.FinalName;
		state.text = GameTools.GetServerState((ServerStateType)server.status);
	}
}
