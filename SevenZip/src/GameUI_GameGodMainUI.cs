/*
 * Main menu of the god mode: shows the player's prestige, prestige rank, beat score and beat rank
 * from infect_Data, and routes each button to a panel opened by GameUI_God. Two public fields
 * record which ranking the player picked, and the rank panels read them from Ins when they
 * initialise. Each click therefore sets the field before opening the panel.
 */
using UnityEngine;

public class GameUI_GameGodMainUI : GameUI {
	public static GameUI_GameGodMainUI Ins;
	
	public UILabel label_MyReputation;
	public UILabel label_MyRanking;
	public UILabel label_MyDps;
	public UILabel label_MyDpsRanking;
	
	
	public GameObject Root;
	
	/// <summary>
	/// Read by GameUI_GameGodRankInfo to pick its Dps or Prestige tab.
	/// </summary>
	public OpenGodRankInfoType rankInfoType;
	
	public Transform Up_Obj;
	
	/// <summary>
	/// Read by GameUI_GameGodReputationRank in Init to choose DPS or prestige data and title.
	/// </summary>
	public bool isDpsRank;
	
	void OnDestroy ()
	{
		Ins = null;
		Root = null;
		
		Up_Obj = null;
	}
	
	public override void AppearUI ()
	{
		base.AppearUI ();
		Root.SetActive (true);
		label_MyReputation.text = GameInfect.Instance.infect_Data.prestige.ToString ();
		label_MyRanking.text = GameInfect.Instance.infect_Data.prestigeRank.ToString ();
		label_MyDps.text = GameInfect.Instance.infect_Data.beatScore.ToString ();
		label_MyDpsRanking.text = GameInfect.Instance.infect_Data.beatRank.ToString ();
	}
	
	public override void HideUI ()
	{
		base.HideUI ();
		Root.SetActive (false);
	}
	
	
	public override void Init ()
	{
		label_MyReputation.text = GameInfect.Instance.infect_Data.prestige.ToString ();
		label_MyRanking.text = GameInfect.Instance.infect_Data.prestigeRank.ToString ();
		label_MyDps.text = GameInfect.Instance.infect_Data.beatScore.ToString ();
		label_MyDpsRanking.text = GameInfect.Instance.infect_Data.beatRank.ToString ();
		Vector3 temp = Up_Obj.localPosition;
		// Sets Up_Obj's local y to the orthographic size, half the view height, of the camera that
		// draws this layer.
		temp.y = NGUITools.FindCameraForLayer (gameObject.layer).orthographicSize;
		Up_Obj.localPosition = temp;
		
	}
	
	void Awake ()
	{
		Ins = this;
		Init ();
	}
	
	void ClickAttackMonster ()
	{
		GameUI_God.Ins.OpenMonsterListPanel (false);
	}
	
	void ClickExploitExchange ()
	{
		GameUI_God.Ins.OpenMeritExchangeUI ();
	}
	
	void ClickReputationReward ()
	{
		GameUI_God.Ins.OpenPrestigeExchangeUI ();
	}
	
	void ClickDpsRanking ()
	{
		isDpsRank = true;
		GameUI_God.Ins.OpenReputationRankUI ();
	}
	
	void ClickReputationRanking ()
	{
		isDpsRank = false;
		GameUI_God.Ins.OpenReputationRankUI ();
	}
	
	void ClickReputationRankReward ()
	{
		rankInfoType = OpenGodRankInfoType.Prestige;
		GameUI_God.Ins.OpenRankAwardInfoUI ();
	}
	
	void ClickDpsRankReward ()
	{
		rankInfoType = OpenGodRankInfoType.Dps;
		GameUI_God.Ins.OpenRankAwardInfoUI ();
	}
	
}
