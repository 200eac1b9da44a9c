/*
 * Fills one server entry's labels from its ServerList record: the id with an S suffix, the name,
 * and a colour and localized status text chosen by status. server must be assigned before Init
 * runs.
 */
using UnityEngine;

public class GameUI_Ctrl_ServerCtrl : MonoBehaviour {
    public ServerList server;

    public UILabel serverID;
    public UILabel serverName;
    public UILabel serverState;

    public void Init()
    {
        // Example: serverId 12 is shown as 12S.
        serverID.text = server.serverId + "S";
        serverName.text = server.name;
        // status is cast to ServerStateType. A value with no case leaves the previous colours and
        // state text in place.
        switch ((ServerStateType)server.status)
        {
            // New is shown green, Normal yellow and Full red. Wait and Stop are both gray but show
            // different language entries.
            case ServerStateType.New:
                serverID.color = Color.green;
                serverName.color = Color.green;
                serverState.color = Color.green;
                serverState.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_311);
                break;
            case ServerStateType.Normal:
                serverID.color = Color.yellow;
                serverName.color = Color.yellow;
                serverState.color = Color.yellow;
                serverState.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_313);
                break;
            case ServerStateType.Full:
                serverID.color = Color.red;
                serverName.color = Color.red;
                serverState.color = Color.red;
                serverState.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_312);
                break;
            case ServerStateType.Wait:
                serverID.color = Color.gray;
                serverName.color = Color.gray;
                serverState.color = Color.gray;
                serverState.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_315);
                break;
            case ServerStateType.Stop:
                serverID.color = Color.gray;
                serverName.color = Color.gray;
                serverState.color = Color.gray;
                serverState.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_314);
                break;
        }
    }
}
