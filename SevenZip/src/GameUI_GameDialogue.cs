/*
 * Dialogue panel shown by toggling its first child. OpenUI activates it and sets the main
 * manager's uiAppear. CloseUI, also reached by ClickClose, hides it and resets uiAppear, nowType
 * and now.
 */
using UnityEngine;

public class GameUI_GameDialogue : GameUI {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public override void Init ()
	{
		base.Init ();
	}

	void Awake()
	{
		InitCallBack();
	}

	public override void InitCallBack ()
	{
		
	}

	
	public override void OpenUI (GameUIType _type)
	{
		base.OpenUI(_type);
		gameObject.transform.GetChild(0).gameObject.SetActive(true);
		GameUI_MainManager.uiManager.uiAppear = true;
	}

	public override void CloseUI (GameUIType type)
	{
		base.CloseUI (type);
		GameUI_MainManager.uiManager.uiAppear = false;
		GameUI_MainManager.uiManager.nowType = GameUIType.NONE;
		GameUI_MainManager.uiManager.now = null;
		gameObject.transform.GetChild(0).gameObject.SetActive(false);
	}

	public void ClickClose()
	{
		CloseUI (GameUIType.NONE);
	}
}
