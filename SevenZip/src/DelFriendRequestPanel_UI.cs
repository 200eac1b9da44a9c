/*
 * Shows one remove-friend confirmation dialog from the Resources prefab named by uiObjName,
 * replacing any open one, and routes its OK and Cancel buttons to ClickOK and ClickCancel here.
 * The role id and name are kept from display time. ClickOK asks GameFriends to remove that friend
 * and destroys the dialog.
 */
using UnityEngine;

public class DelFriendRequestPanel_UI : MonoBehaviour {
	
	public static DelFriendRequestPanel_UI instance;
	
	//提示框
	public string uiObjName;
	
    private  GameObject root=null;
    private string PlayerName=string.Empty;
	private string roldID =string.Empty;
    private string DefContent=string.Empty;
	
	void Awake()
    {
        instance =this;
    }
	
	public void  DisplayDelFriendPanel(string roldId,string playername)
    {
        if(root !=null)
        {
            Destroy(root.gameObject);
        }

        GameObject go = (GameObject) Instantiate(Resources.Load(uiObjName) as GameObject);
        go.transform.parent = gameObject.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = new Vector3(1,1,1);
        go.SetActive(true);
        root = go;
		
		GameUI_Ctrl_FriendDialogue c = root.GetComponent<GameUI_Ctrl_FriendDialogue>();
		c.ok.target= gameObject;
        c.ok.functionName = "ClickOK";
        c.cancel.target = gameObject;
        c.cancel.functionName="ClickCancel";
        
        this.PlayerName = playername;
		this.roldID = roldId;
        // The prefab label's text is the template; {0} receives the player name.
        DefContent = string.Format(c.context.text ,playername); 
        c.context.text = DefContent;
    }
	
	/// <summary>
    /// 确定
    /// </summary>
    public void ClickOK()
    {
		// roldID must hold an integer string, because int.Parse throws otherwise.
		GameFriends.Instance.RemoveFriend(int.Parse(this.roldID));
        Destroy(root.gameObject);
    }

    /// <summary>
    /// 取消
    /// </summary>
    public void ClickCancel()
    {
        if (root != null)
        {
            Destroy(root.gameObject);
        }
       root = null;
    }
}
