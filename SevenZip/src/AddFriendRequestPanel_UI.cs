/*
 * Shows a single friend-request confirmation dialog. The dialog is instantiated from the Resources
 * prefab named by uiObjName, placed under this object, and its OK and Cancel button messages are
 * pointed back at ClickOK and ClickCancel here. Root holds the open dialog, and a new display
 * destroys the previous one first. ClickOK either accepts a pending request from that player or
 * sends a new one.
 */
using UnityEngine;

public class AddFriendRequestPanel_UI : MonoBehaviour {
	
	public static AddFriendRequestPanel_UI instance;
	
	//提示框
	public string uiObjName;
	
    private  GameObject Root=null;
    private int playerId;
    private string DefContent=string.Empty;
	
	void Awake()
    {
        instance =this;
    }

    //显示请求好友的对话框
    public void DisplayResquestPanel(int playerID,string playerName)
    {
        if(Root !=null)
        {
            Destroy(Root.gameObject);
        }

        GameObject go = (GameObject) Instantiate(Resources.Load(uiObjName) as GameObject);
        go.transform.parent = gameObject.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = new Vector3(1,1,1);
        go.SetActive(true);
        Root = go;
		
		GameUI_Ctrl_FriendDialogue c = Root.GetComponent<GameUI_Ctrl_FriendDialogue>();
		c.ok.target= gameObject;
        c.ok.functionName = "ClickOK";
        c.cancel.target = gameObject;
        c.cancel.functionName="ClickCancel";
		
        playerId = playerID;
        // The freshly instantiated label's text serves as the format template, so its {0} becomes
        // the player name.
        DefContent = string.Format(c.context.text ,playerName); 
        c.context.text = DefContent;
    }
	
	
    /// <summary>
    /// 确定
    /// </summary>
    public void ClickOK()
    {
		// Accept only when a stored request for this player has status OTHERAPPLY; any other case
		// sends a new request.
		if (ServerFriend.Instance.dic_Friends_Request.ContainsKey(playerId) && ServerFriend.Instance.dic_Friends_Request[playerId].status == (int)FriendStatus.OTHERAPPLY)
		{
			ServerFriend.Instance.AgreeFriend(playerId);
		}
		else
		{
			ServerFriend.Instance.AddFriend(playerId);
		}
		Destroy(Root.gameObject);
		DefContent = string.Empty;
		Root = null;
    }

    /// <summary>
    /// 取消
    /// </summary>
    public void ClickCancel()
    {
		if (Root != null)
		{
			Destroy(Root.gameObject);
		}
		Root = null;
    }
}
