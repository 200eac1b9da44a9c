/*
 * Popup panel driven by the GameUI base. OpenUI activates the first child of the tween target and
 * scales it from 0.01 to 1. CloseUI, also reached by ClickClose, plays the reverse and clears the
 * main manager's current UI.
 */
using UnityEngine;

public class GameUI_GameChengJiu : GameUI {
	public TweenScale self;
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
		Open ();
	}

	public override void CloseUI (GameUIType type)
	{
		base.CloseUI (type);
	
		Close ();
		GameUI_MainManager.uiManager.uiAppear = false;
		GameUI_MainManager.uiManager.nowType = GameUIType.NONE;
		GameUI_MainManager.uiManager.now = null;
	}

	void Open()
	{
		self.to = new Vector3(1,1,1);
		self.from = new Vector3(0.01f,0.01f,0.01f);
		self.enabled = true;
		self.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		self.Reset ();
		self.Play (true);
	}

	void Close()
	{
		self.from = new Vector3(1,1,1);
		self.to = new Vector3(0.01f,0.01f,0.01f);
		self.enabled = true;
		self.Reset ();
		self.Play (true);
	}

	public void CloseOver()
	{
		// The same tween runs both ways, so to.x tells them apart: only after the shrink (to.x
		// 0.01) is the first child hidden.
		if(self.to.x==0.01f)
		{
			self.gameObject.transform.GetChild(0).gameObject.SetActive(false);
		}

	}

	public void ClickClose()
	{
		CloseUI (GameUIType.NONE);
	}


}
