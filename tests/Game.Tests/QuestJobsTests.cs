using System;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static LoggedInGame;
using static Program;

/// <summary>
/// Talk quests, the almanac's awards and the handbook's nature tabs, as their screens call them, for a new player the server stand-in knows
/// (1000 gold; its pets Ca10001-Ca10003 and equipment Eq10001, Eq10002 in the almanac). The achievements are in
/// GiftJobsTests, with the beckons that count to them.
/// </summary>
public class QuestJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in, after <paramref name="setUp"/> changed its player on the server, and loads its quests and almanac as the login handler does.</summary>
	void Login(Action<JsonObject> setUp = null)
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientDropData.Instance, ClientLanguageData.Instance,
			ClientQuestData.Instance, ClientAlmanacData.Instance, ClientCardData.Instance }, typeof(GameHeart));
		game.Login(feed =>
		{
			ServerQuest.Instance.InitData(feed.questCurrent, feed.questAwardList, feed.achieveAwardList);
			ServerAlmanac.Instance.Init(feed.illustrationCBean);
		}, loggedIn: uid =>
		{
			setUp?.Invoke(game.PlayerOnServer(uid));
		});
		game.Init(GamePlayer.Instance, GameQuestData.Instance, GameAlmanac.Instance);
		GameQuestData.Instance.InitGameData();
		GameAlmanac.Instance.InitGameData();
	}

	public void Dispose()
	{
		game?.Dispose();
	}

	[Fact]
	public void ATalkQuestToldEndsAndItsAwardIsTaken()
	{
		// the player holds Rw10002, the talk to the Professor
		Login(p => p["questCurrent"] = new JsonObject { ["Rw10002"] = new JsonObject { ["count"] = 0, ["createTime"] = 0 } });
		Assert.Equal("Rw10002", GameQuestData.Instance.current_MainQuest.id);

		ServerQuest.Instance.QuestFinish("Rw10002");
		PumpUntil(() => ServerPlayer.Instance.data.gold == 1100);

		// its drop Dr10001 (100 gold) was asked for at once; the chain ends with it
		PumpUntil(QueueEmpty);
		Assert.Empty(ServerQuest.Instance.mainQuest_Award);
		Assert.Null(GameQuestData.Instance.current_MainQuest);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void AnAlmanacCombinationGivesItsDropOrItsAttribute()
	{
		Login();

		GameAlmanac.Instance.Award("Al10001");
		PumpUntil(() => GameAlmanac.Instance.JudgeGetAlmanacTotal("Al10001"));
		// Al10001's drop Dr10001: 100 gold
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);

		GameAlmanac.Instance.Award("Al10002");
		PumpUntil(() => GameAlmanac.Instance.JudgeGetAlmanacTotal("Al10002"));
		// Al10002 has no drop: strength +5
		Assert.Equal(5, GameAlmanac.Instance.GetAddAttributev(AttributeAddType.STRENGHTH));
		Assert.Equal(1100, ServerPlayer.Instance.data.gold);
		Assert.False(box.root.activeSelf);
	}

	[Fact]
	public void AnAlmanacAttributeAddsToABonusOfItsTypeAlreadyHeld()
	{
		// the player holds strength +5 from an earlier combination
		Login(p => p["illustrationCBean"]["values"] = new JsonObject { ["1"] = 5 });
		Assert.Equal(5, GameAlmanac.Instance.GetAddAttributev(AttributeAddType.STRENGHTH));

		GameAlmanac.Instance.Award("Al10002");
		PumpUntil(() => GameAlmanac.Instance.JudgeGetAlmanacTotal("Al10002"));
		PumpUntil(QueueEmpty);
		// Al10002: strength +5 more
		Assert.Equal(10, GameAlmanac.Instance.GetAddAttributev(AttributeAddType.STRENGHTH));
	}

	/// <summary>
	/// The handbook's card tab as its prefab makes it (the master control, the grid of six tiles, a button for each nature
	/// 2-7 that sends itself to the grid): each nature's button lists its pets and how many of them the player has.
	/// </summary>
	[Fact]
	public void EachNatureTabOfTheHandbookListsItsPetsAndHowManyAreCollected()
	{
		Login();
		new GameObject("HandbookLauncher").AddComponent<GameUI_Con_HandBook>();
		GameObject screen = new GameObject("GameUI_Handbook");
		screen.SetActive(false);
		GameUI_Handbook_MasterControl master = screen.AddComponent<GameUI_Handbook_MasterControl>();
		master.bt_CardRoot = Make("bt_CardRoot", screen);
		master.bt_EqRoot = Make("bt_EqRoot", screen);
		master.bt_ComeBack = Make("bt_ComeBack", screen);
		master.card_Root = Make("card_Root", screen);
		master.eq_Root = Make("eq_Root", screen);
		master.title_Card = Make<LabelDisplayCtrl>("title_Card", screen);
		master.title_Eq = Make<LabelDisplayCtrl>("title_Eq", screen);
		master.label_CollectCount = Make<UILabel>("label", Make("count", screen));
		GameUI_HandbookTotleCard grid = Make<GameUI_HandbookTotleCard>("TotleCard", master.card_Root);
		grid.Root = Make("Root", grid.gameObject);
		grid.bt_Root = Make("bt_Root", grid.Root);
		grid.card_Root = Make("card_Root", grid.Root);
		grid.triggerObj = Make("trigger", grid.Root);
		grid.itemPanel = Make<UIPanel>("panel", grid.card_Root);
		grid.list_Card = Enumerable.Range(0, 6).Select(i =>
		{
			GameUI_Ctrl_HandbookCard tile = Make<GameUI_Ctrl_HandbookCard>("card" + i, grid.itemPanel.gameObject);
			tile.transform.localPosition = new Vector3(0, -100 * (i / 3), 0);
			tile.tx_Icon = Make<UITexture>("icon", tile.gameObject);
			tile.tx_Quality = Make<UITexture>("quality", tile.gameObject);
			tile.label_Name = Make<UILabel>("name", tile.gameObject);
			return tile;
		}).ToList();
		for (int nature = 2; nature <= 7; nature++)
		{
			UIButtonMessage button = Make<UIButtonMessage>("Nature_" + nature, grid.bt_Root);
			button.target = grid.gameObject;
			button.functionName = "ClickChooseCardNature";
		}
		screen.SetActive(true);
		EngineHost.RunFrames(1);

		// the tab's names and count: a new player has its three starters (grass, water, fire)
		string Tab(int nature)
		{
			master.ClickTitleCard();
			grid.bt_Root.transform.Find("Nature_" + nature).SendMessage("OnClick");
			EngineHost.RunFrames(8);
			return string.Join(",", grid.list_Card.Where(t => t.gameObject.activeSelf).Select(t => t.label_Name.text)) + " " + master.label_CollectCount.text;
		}
		Assert.Equal("Venomite 0/1", Tab(2));
		Assert.Equal("Sproutle 1/1", Tab(3));
		Assert.Equal("Puddlefin 1/1", Tab(4));
		Assert.Equal("Embercub 1/1", Tab(5));
		Assert.Equal("Mindmote 0/1", Tab(6));
		Assert.Equal("Pebblit 0/1", Tab(7));
	}
}
