using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using FSM;
using UnityEngine;
using Xunit;

public class CityAndGuideTests
{
	static GameObject Make(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static T Make<T>(string name, Transform parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	// A prefab: kept under an inactive holder, so it wakes only as the copies Instantiate makes.
	static GameObject Model(Transform assets, string name, params string[] clips)
	{
		GameObject go = Make(name, assets);
		Animation anim = go.AddComponent<Animation>();
		foreach (string clip in clips) anim.AddClip(new AnimationClip(), clip);
		return go;
	}

	/// <summary>
	/// The main city as its scene sets it: the nav points, the model loader, the player and the
	/// robot spawner with its robot prefab; the robot list comes from the server's earlier reply.
	/// </summary>
	static FSMNpcCtrl CityRobot()
	{
		Transform assets = Make("assets", null).transform;
		assets.gameObject.SetActive(false);

		MainCityNavPos nav = Make<MainCityNavPos>("NavPos", null);
		nav.listTargetPos = new List<NpcTypeID>();
		foreach (npcID id in Enum.GetValues(typeof(npcID)))
		{
			if (id == npcID.NULLType) continue;
			NpcTypeID point = Make<NpcTypeID>(id.ToString(), nav.transform);
			point.id = id;
			point.isNpc = false;
			point.transform.position = new Vector3(100f * (int)id, 0f, 0f);
			nav.listTargetPos.Add(point);
		}

		LoadPlayerModeCtrl loader = Make<LoadPlayerModeCtrl>("LoadPlayerMode", null);
		loader.prefab_PetRoot = Model(assets, "PetRoot", "Idle", "Run");
		loader.prefab_PetRoot.AddComponent<PetNav>();
		HxSingleton<HxIO>.Ins.PrefabGo = new HxQueue<GameObject>();
		HxSingleton<HxIO>.Ins.PrefabGo.Add("RoleType_2", Model(assets, "RoleType_2", "Idle_1", "Idle_2", "Idle_3", "Run"));
		ClientCardData.Instance.dic = new Dictionary<string, ClientCardCtrl> { { "Cd1", new ClientCardCtrl { model = "M1" } } };

		GameObject player = Make("Player", null);
		player.SetActive(false);
		PlayerMoveCtrl.instance = player.AddComponent<PlayerMoveCtrl>();

		GameObject robot = Make("Robot", assets);
		FSMNpcCtrl npc = robot.AddComponent<FSMNpcCtrl>();
		npc.Root = Make("Root", robot.transform);
		npc.Lable_Name = Make<UILabel>("Name", robot.transform);
		npc.ob_Vip = Make("Vip", robot.transform);
		npc.label_vip = Make<UILabel>("VipLevel", npc.ob_Vip.transform);

		GameFriends.Instance.Dic_Robot = new Dictionary<string, ServerRobotCtrl>
		{
			{ "1001", new ServerRobotCtrl { roleId = "1001", name = "Mia", gender = (int)SexType.F, roleType = 2, cardId = "Cd1" } }
		};
		FSMRobotsCtrl robots = Make<FSMRobotsCtrl>("Robots", null);
		robots.Prefab_Robot = robot;
		robots.RobotRoot = Make("RobotRoot", null);

		// spawning waits a second after the city opens
		for (int i = 0; i < 40 && robots.Dic_Robots.Count == 0; i++) EngineHost.RunFrames(1);
		return Assert.Single(robots.Dic_Robots.Values);
	}

	static StateID State(FSMNpcCtrl npc)
	{
		FSMSystem fsm = (FSMSystem)typeof(FSMNpcCtrl).GetField("fsm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(npc);
		return fsm.CurrentState.ID;
	}

	static int FramesUntilLeaving(FSMNpcCtrl npc, StateID state, int limit)
	{
		int frames = 0;
		while (State(npc) == state && frames < limit)
		{
			EngineHost.RunFrames(1);
			frames++;
		}
		return frames;
	}

	/// <summary>
	/// A city robot stands idle for its 3 to 6 seconds, walks to another city point (the square
	/// ones mark it as at the square) and idles again once there.
	/// </summary>
	[Fact]
	public void CityRobotIdlesThenWalksToACityPointAndIdlesOnArrival()
	{
		EngineHost.Reset();
		// a seed whose first walk doesn't target the spawn point
		UnityEngine.Random.seed = 1;
		FSMNpcCtrl npc = CityRobot();
		Assert.Equal("[ff87cf]Mia[-]", npc.Lable_Name.text);
		Assert.Equal(StateID.Idle, State(npc));
		Vector3 start = npc.transform.position;

		int idle = FramesUntilLeaving(npc, StateID.Idle, 300);
		Assert.InRange(idle * EngineHost.FrameTime, 2.9f, 6.1f);
		Assert.Equal(StateID.Nav, State(npc));
		bool square = npc.AtSquare;

		FramesUntilLeaving(npc, StateID.Nav, 2000);
		Assert.Equal(StateID.Idle, State(npc));
		Vector3 stopped = npc.transform.position;
		NpcTypeID point = MainCityNavPos.instance.listTargetPos.Find(p => Vector3.Distance(p.transform.position, stopped) < 15f);
		Assert.NotEqual(start, point.transform.position);
		Assert.InRange(point.id, npcID.Npc_05, npcID.Pos_Square3);
		Assert.Equal(point.id.ToString().StartsWith("Pos"), square);
		EngineHost.RunFrames(10);
		Assert.Equal(stopped, npc.transform.position);
	}

	/// <summary>
	/// A transition the current state doesn't have is ignored; a portal hides the robot's model
	/// for 5 seconds, then it shows again and the robot walks on.
	/// </summary>
	[Fact]
	public void CityRobotTakesOnlyItsStatesTransitionsAndHidesAtAPortal()
	{
		EngineHost.Reset();
		FSMNpcCtrl npc = CityRobot();
		GameObject model = npc.GetComponentInChildren<Animation>().gameObject;

		npc.SetTransition(Transition.NavPortal);
		npc.SetTransition(Transition.NullTransition);
		Assert.Equal(StateID.Idle, State(npc));

		npc.SetTransition(Transition.IdleTimeOver);
		Assert.Equal(StateID.Nav, State(npc));
		npc.SetTransition(Transition.NavPortal);
		Assert.Equal(StateID.Hide, State(npc));
		EngineHost.RunFrames(1);
		Assert.False(model.activeSelf);

		int hidden = FramesUntilLeaving(npc, StateID.Hide, 300);
		Assert.InRange(hidden * EngineHost.FrameTime, 4.9f, 5.2f);
		Assert.Equal(StateID.Nav, State(npc));
		Assert.True(model.activeSelf);
	}

	/// <summary>
	/// Reaching a quest's NPC opens its dialogue: pages follow on each click ("#" is the player's
	/// name, npc "0" the player speaking), the last one closes the box and finishes the talk for
	/// the quest; an unknown dialogue closes at once and still finishes it.
	/// </summary>
	[Fact]
	public void ReachingAQuestNpcShowsItsDialoguePageByPageThenFinishesTheTalk()
	{
		EngineHost.Reset();
		InitData init = Make<InitData>("InitData", null);
		init.clientDataList = new List<ClientDataBase>();
		MemoryStream zip = new MemoryStream();
		using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
		using (StreamWriter w = new StreamWriter(archive.CreateEntry("dialog_md5.json").Open(), new UTF8Encoding(false)))
			w.Write("{\"Dl1\":[{\"npcId\":\"Np1\",\"npcName\":\"Professor\",\"info\":\"Hello #!\"},{\"npcId\":\"0\",\"npcName\":\"\",\"info\":\"I am #.\"}]}");
		init.bundle = AssetBundle.CreateFromMemory(zip.ToArray()).assetBundle;
		ClientDialogData.Instance.Init();
		ClientDialogData.Instance.LoadConfig();
		GamePlayer.Instance.data = new GamePlayerCtrl { playerName = "Ash" };

		DialogueControl box = Program.CreateDialogue(null);
		UIButtonMessage next = box.Root.transform.Find("Next").GetComponent<UIButtonMessage>();
		Make<QuestNavCtrl>("QuestNav", null);
		EngineHost.RunFrames(1);

		List<string> talked = new List<string>();
		GameUI_CallBack.FinishTalkCallBack done = q => talked.Add(q);
		GameUI_CallBack.Instance.finishTalkCallBack += done;
		try
		{
			GameQuestData.Instance.current_MainQuest = new GameQuestCtrl { getType = QuestCompleteType.NPCTALK, getValue = new[] { "Dl1" } };
			GameUI_CallBack.Instance.FinishCityNav("Rw10001");
			Assert.True(box.Root.activeSelf);
			Assert.Equal("Hello Ash!", box.label_Content.text);
			Assert.Equal("Professor", box.label_NpcName.text);

			next.SendMessage("OnClick");
			Assert.Equal("I am Ash.", box.label_Content.text);
			Assert.Equal("Ash", box.label_NpcName.text);
			Assert.Empty(talked);

			next.gameObject.SendMessage("OnClick");
			Assert.False(box.Root.activeSelf);
			Assert.Equal(new[] { "Rw10001" }, talked);

			GameQuestData.Instance.current_MainQuest.getValue = new[] { "Dl404" };
			GameUI_CallBack.Instance.FinishCityNav("Rw10002");
			Assert.False(box.Root.activeSelf);
			Assert.Equal(new[] { "Rw10001", "Rw10002" }, talked);
		}
		finally { GameUI_CallBack.Instance.finishTalkCallBack -= done; }
	}

	/// <summary>
	/// The guided battle's tutorial pages: each round's start shows the next page alone; after
	/// the last page none is shown.
	/// </summary>
	[Fact]
	public void GuidePagesShowOneAtATimeAndNoneAfterTheLast()
	{
		EngineHost.Reset();
		GuideSystem guide = Make<GuideSystem>("Guide", null);
		guide.Steps = new[] { Make("Page1", guide.transform), Make("Page2", guide.transform) };
		foreach (GameObject page in guide.Steps) page.SetActive(false);

		HxSingleMono<GuideSystem>.Ins.Next();
		Assert.True(guide.Steps[0].activeSelf);
		HxSingleMono<GuideSystem>.Ins.Next();
		Assert.False(guide.Steps[0].activeSelf);
		Assert.True(guide.Steps[1].activeSelf);
		HxSingleMono<GuideSystem>.Ins.Next();
		HxSingleMono<GuideSystem>.Ins.Next();
		Assert.False(guide.Steps[0].activeSelf || guide.Steps[1].activeSelf);
	}

	/// <summary>
	/// The field map as its scene sets it: the waypoints under the map's root, the city first (a point that is no
	/// stage), then the stages named; the map wakes as the scene opens, coming from the scene given.
	/// </summary>
	static WayPointPathing FieldMap(string fromScene, params string[] stages)
	{
		HxSingleton<SceneManager>.Ins.TempScene = fromScene;
		GameObject root = Make("WayPointRoot", null);
		root.SetActive(false);
		WayPointPathing map = root.AddComponent<WayPointPathing>();
		map.WayPointRoot = root;
		map.Plaint = Make("Plaint", null);
		map.MainQuestPos = Make("MainQuestPos", null);
		map.city = Make<WayPoint>("City", root.transform);
		foreach (string stage in stages) Make<WayPoint>(stage, root.transform).GuanQieName = stage;
		root.SetActive(true);
		return map;
	}

	/// <summary>
	/// Back on the map from the city after visiting Ba10005, the balloon flies from the city: to Ba10006, six stages
	/// on, it may go, and the player is then there.
	/// </summary>
	[Fact]
	public void BackFromTheCityTheBalloonFliesFromTheCity()
	{
		EngineHost.Reset();
		WayPointPathing.CurrentPointName = "Ba10005";
		try
		{
			WayPointPathing map = FieldMap("City", "Ba10005", "Ba10006");
			Assert.Same(map.city, map.begin);

			Assert.True(map.JudgeCanUsBalloon("Ba10006"));
			Assert.Equal("Ba10006", map.begin.name);
			Assert.Equal("Ba10006", WayPointPathing.CurrentPointName);
		}
		finally { HxSingleton<SceneManager>.Ins.TempScene = string.Empty; }
	}

	/// <summary>
	/// The map opens with the talk quest Rw10002 and Ba10001 the newest stage: past the city's point, no stage, the
	/// points after it are set too (Ba10000, the guide's stage, hidden after Rw10001).
	/// </summary>
	[Fact]
	public void TheMapSetsItsStagesAfterTheCitysPoint()
	{
		EngineHost.Reset();
		GameQuestData.Instance.mainQuestID = "Rw10002";
		GameQuestData.Instance.current_MainQuest = new GameQuestCtrl { id = "Rw10002", getType = QuestCompleteType.NPCTALK, getValue = new[] { "Dl10001" } };
		GameBattles.Instance.nowLastBattleId = "Ba10001";
		WayPointPathing map = FieldMap(string.Empty, "Ba10000");
		EngineHost.RunFrames(1);

		Assert.True(map.Plaint.activeSelf);
		Assert.False(map.FindGuanQia("Ba10000").activeSelf);
	}

	/// <summary>
	/// Winning Ba10000_2 finishes quest Rw10001: the Lobby over the city, as the start builds them, opens the first pet's
	/// choice; the player takes the second pet, the server gives it, the game puts it in the team, and the stage's result
	/// goes on: the next field opens and the main quest is Rw10002. The game loads its tables and the player's data itself
	/// and starts: a process of its own.
	/// </summary>
	[Fact]
	public void WinningTheSecondFieldOpensTheFirstPetsChoiceAndThePetJoinsTheTeam()
	{
		if (!LoggedInGame.InOwnProcess(typeof(CityAndGuideTests)))
		{
			return;
		}
		using (LoggedInGame game = LoggedInGame.Started())
		{
			WinTheGuideStageAndChooseThePet();

			Assert.Equal("Ca10002", GameTeam.Instance.teams[4].card.cardId);
			Assert.True(LoginCtrl.PetSetting);
			Assert.Equal("Ba10001_1", GameBattles.Instance.nowLastFieldId);
			Assert.Equal("Rw10002", GameQuestData.Instance.current_MainQuest.id);
			Assert.Equal("Rw10002", MainQuestUICtrl.instance.questID);
			Assert.False(game.box.root.activeSelf, game.box.message.text);
		}
	}

	/// <summary>
	/// The start's City and Lobby; Ba10000_1 and Ba10000_2 won, and the second pet taken at the choice that opens.
	/// </summary>
	static void WinTheGuideStageAndChooseThePet()
	{
		Program.AddPrefabs();
		Program.CreateCityScene();
		Program.CreateLobbyScene();
		foreach (string field in new[] { "Ba10000_1", "Ba10000_2" })
		{
			GameBattles.Instance.EnterBattle("Ba10000", field);
			LoggedInGame.PumpUntil(LoggedInGame.QueueEmpty);
			GameBattles.Instance.BattleWin("Ba10000", field, 3);
			LoggedInGame.PumpUntil(LoggedInGame.QueueEmpty);
		}
		GameUI_GameSelectPet screen = GameUI_GameSelectPet.Ins;
		screen.ChoosePet(screen.transform.GetChild(0).Find("Ca10002").gameObject);
		screen.ClickChoosePetOK();
		LoggedInGame.PumpUntil(() => GameTeam.Instance.teams[4].card != null && LoggedInGame.QueueEmpty());
	}

	/// <summary>
	/// The talk quest Rw10002, tapped, walks the city's player, as the start builds it, to the professor's point: the walk
	/// ends in its trigger and the professor's talk Dl10001 opens in the Lobby's dialogue box. A process of its own.
	/// </summary>
	[Fact]
	public void TheTalkQuestWalksThePlayerToTheProfessorAndOpensHisTalk()
	{
		if (!LoggedInGame.InOwnProcess(typeof(CityAndGuideTests)))
		{
			return;
		}
		using (LoggedInGame.Started())
		{
			WinTheGuideStageAndChooseThePet();
			// the game taps the quest itself once the pet is chosen (ChooseFirstPetCallBack); where that tap came before the
			// quest's change, the player taps it after the bar's one-second wait
			if (!PlayerNav.Instance.isTrace && !DialogueControl.instance.Root.activeSelf)
			{
				EngineHost.RunFrames(31);
				MainQuestUICtrl.instance.ClickMainQuest();
				Assert.True(PlayerNav.Instance.isTrace);
			}
			LoggedInGame.PumpUntil(() => DialogueControl.instance.Root.activeSelf);

			Assert.False(PlayerNav.Instance.isTrace);
			Assert.InRange(Vector3.Distance(PlayerNav.Instance.transform.position, MainCityNavPos.instance.GetPositionInCity("Npc_05")), 0f, 3f);
			Assert.Equal("Professor", DialogueControl.instance.label_NpcName.text);
			Assert.Equal("Welcome, trainer!", DialogueControl.instance.label_Content.text);
		}
	}

	/// <summary>
	/// Entering Ba10000_2 from its stage screen plays the stage's drama first, in the Lobby's dialogue box as the start
	/// builds it; the stage is entered once its last page is tapped. A process of its own.
	/// </summary>
	[Fact]
	public void EnteringTheSecondFieldFromItsStageScreenPlaysItsDramaFirst()
	{
		if (!LoggedInGame.InOwnProcess(typeof(CityAndGuideTests)))
		{
			return;
		}
		using (LoggedInGame.Started())
		{
			Program.AddPrefabs();
			Program.CreateLobbyScene();
			// the stage screen, closed (its rows and awards are not made here)
			GameObject screen = new GameObject("GameUI_GameBattle");
			screen.SetActive(false);
			screen.AddComponent<GameUI_GameBattle>().EnterBattle("Ba10000", "Ba10000_2");

			DialogueControl box = DialogueControl.instance;
			Assert.Equal("Welcome, trainer!", box.label_Content.text);
			Assert.Equal("", GameBattles.Instance.EnterFieldId);
			UIButtonMessage next = box.Root.GetComponentInChildren<UIButtonMessage>();
			next.SendMessage("OnClick");
			next.SendMessage("OnClick");
			Assert.False(box.Root.activeSelf);
			Assert.Equal("Ba10000_2", GameBattles.Instance.EnterFieldId);
		}
	}

	/// <summary>
	/// The buttons over a clicked city player: "add friend" posts the friend request for that
	/// role and closes the buttons.
	/// </summary>
	[Fact]
	public void AddingAClickedPlayerAsFriendPostsTheRequest()
	{
		EngineHost.Reset();
		NetworkCtrl.Init();
		Make<GameHeart>("GameHeart", null);
		Social_ButtonRootUI buttons = Make<Social_ButtonRootUI>("Social_ButtonRoot", null);
		buttons.Root = Make("Root", buttons.transform);
		buttons.label_Name = Make<UILabel>("Name", buttons.Root.transform);
		UIButtonMessage add = Make<UIButtonMessage>("AddFriend", buttons.Root.transform);
		add.target = buttons.gameObject;
		add.functionName = "ClickAddFriend";

		buttons.ClickPlayerSetPosition("1001", "Mia");
		Assert.Equal("Mia", buttons.label_Name.text);
		add.gameObject.SendMessage("OnClick");

		NetworkCtrl.NetworkEvent post = Assert.Single(NetworkCtrl.m_EventList);
		Assert.EndsWith("/friend/addfriend/1001", post.param.GetParamString());
		Assert.False(buttons.Root.activeSelf);
	}
}
