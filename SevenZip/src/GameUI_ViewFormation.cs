using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Popup that shows a formation; it opens and closes with a scale tween, and the newest instance is
/// kept in a static field.
/// </summary>
public class GameUI_ViewFormation : GameUI
{
	public static GameUI_ViewFormation instance;

	public GameUI_Ctrl_Copter_PetManager petManager;

	public GameUI_GameZhengRong_PetDetail petDetail;

	public TweenScale self;

	public ViewFormationType type;

	/// <summary>
	/// -1 means no slot has been chosen; it is set only when a filled slot is clicked.
	/// </summary>
	public int chooseIndex = -1;

	public string tempTeamCtrlPetId;

	public string changeTeamCtrlPetId = string.Empty;

	/// <summary>
	/// Init this instance.
	/// </summary>
	public override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		GameUI_ViewFormation.instance = this;
	}

	/// <summary>
	/// Opens the U.
	/// 打开UI
	/// </summary>
	/// <param name="_type">_type.</param>
	public override void OpenUI(GameUIType _type)
	{
		base.OpenUI(_type);
		this.Open();
	}

	/// <summary>
	/// Closes the U.
	/// 关闭UI
	/// </summary>
	/// <param name="type">Type.</param>
	public override void CloseUI(GameUIType type)
	{
		base.CloseUI(type);
		this.Close();
		// Marks the main UI manager as having no open screen.
		GameUI_MainManager.uiManager.uiAppear = false;
		GameUI_MainManager.uiManager.nowType = GameUIType.NONE;
	}

	/// <summary>
	/// Open this instance.
	/// </summary>
	private void Open()
	{
		this.self.to = new Vector3(1f, 1f, 1f);
		this.self.from = new Vector3(0.01f, 0.01f, 0.01f);
		this.self.enabled = true;
		// The child is reactivated before the open tween plays because CloseOver switches it off
		// when the close tween ends.
		this.self.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		this.self.Reset();
		this.self.Play(true);
		this.petManager.Init();
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	private void Close()
	{
		this.self.from = new Vector3(1f, 1f, 1f);
		this.self.to = new Vector3(0.01f, 0.01f, 0.01f);
		this.self.enabled = true;
		this.self.Reset();
		this.self.Play(true);
	}

	/// <summary>
	/// Hides the U.
	/// 隐藏UI
	/// </summary>
	public override void HideUI()
	{
	}

	/// <summary>
	/// Appears the U.
	/// 出现UI
	/// </summary>
	public override void AppearUI()
	{
	}

	/// <summary>
	/// Clicks the close.
	/// 点击关闭
	/// </summary>
	public void ClickClose()
	{
		this.CloseUI(GameUIType.NONE);
		// When opened from the player ranking, closing returns to the ranking screen.
		if (this.type == ViewFormationType.PlayerRank)
		{
			GameUI_Rank.instance.OpenUI(GameUIType.NONE);
		}
	}

	/// <summary>
	/// Clicks the pet control.
	/// </summary>
	/// <param name="obj">Object.</param>
	public void ClickPetCtrl(GameObject obj)
	{
		// Clicks are ignored while the main UI manager is locked.
		if (GameUI_MainManager.uiManager.beLock)
		{
			return;
		}
		ClickResult clickResult = this.petManager.ClickOne(obj);
		switch (clickResult.state)
		{
		case UITeamState.FULL:
			this.chooseIndex = clickResult.index;
			break;
		case UITeamState.FREE:
			break;
		case UITeamState.CLOSE:
			break;
		}
	}

	/// <summary>
	/// Shows the huan zhuang.
	/// </summary>
	public void ShowHuanZhuang()
	{
		this.HideUI();
	}

	/// <summary>
	/// Closes the over.
	/// </summary>
	public void CloseOver()
	{
		// The exact float comparison works because Close assigns this same literal; it tells a
		// finished close apart from a finished open.
		if (this.self.to.x == 0.01f)
		{
			this.self.gameObject.transform.GetChild(0).gameObject.SetActive(false);
		}
	}
}
