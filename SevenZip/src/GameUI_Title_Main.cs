/*
 * Title main panel; OpenUI and CloseUI only show or hide root, and Init does nothing, so opening
 * it doesn't refresh its server labels.
 */
using UnityEngine;

public class GameUI_Title_Main : GameUI {
	
	 
	[SerializeField]
	public GameObject root;
	
	[SerializeField]
	public GameObject guest;
	
	[SerializeField]
	public GameObject registBtn;

	[SerializeField]
	public UILabel serverIndex;
	[SerializeField]
	public UILabel serverName;
	[SerializeField]
	public UILabel serverState;
	
	void Start () 
	{
	}

    public override void Init()
    {

    }

    public override void OpenUI(GameUIType type)
    {
        root.SetActive(true);
    }

    public override void CloseUI(GameUIType type)
    {
        root.SetActive(false);
    }
}
