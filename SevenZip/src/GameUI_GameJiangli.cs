/*
 * Popup panel on the GameUI base. Opening activates the tween target's first child, scales it from
 * 0.01 to 1 and sets uiAppear on the main manager. Closing plays the reverse and clears uiAppear,
 * nowType and now.
 */
using UnityEngine;

public class GameUI_GameJiangLi : GameUI {


	public TweenScale self;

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
		GameUI_MainManager.uiManager.uiAppear = true;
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
		// Hides the first child only when the last tween set up was a close, whose to.x is 0.01;
		// after an open it is 1.
		if(self.to.x==0.01f)
		{
			self.gameObject.transform.GetChild(0).gameObject.SetActive(false);
		}
		
	}
	
	public void ClickClose()
	{
		CloseUI (GameUIType.NONE);
	}

	public void OpenUI()
	{
		OpenUI (GameUIType.NONE);
	}

}
