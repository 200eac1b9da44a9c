using System;
using System.Collections.Generic;
using Xunit;
using static LoggedInGame;

/// <summary>
/// Opening bag slots, exchanging a gift code and opening a treasure box, as their screens call them, for a new player the
/// server stand-in knows (50 gems, 1000 gold; a bag opening costs 20 gems, the code WELCOME2026
/// gives 500 gold and two It10001, BOXES2026 two treasure boxes and one key).
/// </summary>
public class TreasureJobsTests : IDisposable
{
	LoggedInGame game;
	GameUI_MessageBox box => game.box;

	/// <summary>Logs a new device in and loads its items and bag sizes as the login handlers do.</summary>
	void Login()
	{
		game = new LoggedInGame(new ClientDataBase[] { ClientBaseConfig.Instance, ClientLanguageData.Instance, ClientItemData.Instance });
		game.Login(feed =>
		{
			ServerItem.Instance.InitData(feed.packages.item);
			ServerCard.Instance.nowOpenCount = ClientBaseConfig.Instance.data.card_bag_max_count + feed.packageSlot.cardSlot;
		});
		game.Init(GamePlayer.Instance, GameItemData.Instance, GameActivities.Instance);
		GamePlayer.Instance.data.gem = ServerPlayer.Instance.data.gem;
		GamePlayer.Instance.data.money = ServerPlayer.Instance.data.gold;
		GameItemData.Instance.InitGameData();
	}

	public void Dispose()
	{
		game?.Dispose();
	}

	[Fact]
	public void OpeningTheCardBagAddsSlotsForGemsUntilTheMostIsOpen()
	{
		Login();
		int open = ServerCard.Instance.nowOpenCount;
		GamePlayer.Instance.ExtendBag(BagType.card);
		PumpUntil(() => GamePlayer.Instance.data.gem == 30);
		Assert.Equal(open + 3, GameCards.Instance.nowOpenCount);

		GamePlayer.Instance.ExtendBag(BagType.card);
		PumpUntil(() => GamePlayer.Instance.data.gem == 10);
		Assert.Equal(open + 6, GameCards.Instance.nowOpenCount);
		Assert.False(box.root.activeSelf);

		// maxslotnum: six more slots at most
		GamePlayer.Instance.ExtendBag(BagType.card);
		PumpUntil(QueueEmpty);
		Assert.True(box.root.activeSelf);
		Assert.Equal("The bag cannot open more slots", box.message.text);
		Assert.Equal(open + 6, ServerCard.Instance.nowOpenCount);
		Assert.Equal(10, ServerPlayer.Instance.data.gem);
	}

	[Fact]
	public void AGiftCodeGivesItsDropsOnceAPlayer()
	{
		Login();
		List<GetItemCtrl> shown = null;
		GameActivities.GameGetCDKPricesOKCallBack got = list => shown = list;
		GameActivities.Instance.gameGetCDKPricesOKCallBack += got;
		GameActivities.Instance.SendCDK("WELCOME2026");
		PumpUntil(() => shown != null);

		Assert.Equal(2, shown.Count);
		Assert.Equal(1500, GamePlayer.Instance.data.money);
		Assert.Equal(2, GameItemData.Instance.datas["It10001"].count);
		Assert.False(box.root.activeSelf);

		shown = null;
		GameActivities.Instance.SendCDK("WELCOME2026");
		PumpUntil(QueueEmpty);
		GameActivities.Instance.gameGetCDKPricesOKCallBack -= got;
		Assert.Null(shown);
		Assert.True(box.root.activeSelf);
		Assert.Equal("This code is not valid", box.message.text);
		Assert.Equal(1500, GamePlayer.Instance.data.money);
	}

	[Fact]
	public void ATreasureBoxOpensWithItsKeyIntoItsDrop()
	{
		Login();
		GameActivities.Instance.SendCDK("BOXES2026");
		PumpUntil(() => GameItemData.Instance.datas.ContainsKey("it_key005"));
		List<GetItemCtrl> shown = null;
		GameItemData.GameUseItemOKCallBack used = (drops, st, sp) => shown = drops;
		GameItemData.Instance.gameUseItemOKCallBack += used;
		GameItemData.Instance.UseItem("it_box005");
		PumpUntil(() => shown != null);

		// the box's drop Dr10001: 100 gold
		Assert.Equal(1100, GamePlayer.Instance.data.money);
		Assert.Equal(1, GameItemData.Instance.datas["it_box005"].count);
		Assert.False(GameItemData.Instance.datas.ContainsKey("it_key005"));
		Assert.False(box.root.activeSelf);

		shown = null;
		GameItemData.Instance.UseItem("it_box005");
		PumpUntil(QueueEmpty);
		GameItemData.Instance.gameUseItemOKCallBack -= used;
		Assert.Null(shown);
		Assert.True(box.root.activeSelf);
		Assert.Equal("Not enough items", box.message.text);
		Assert.Equal(1, GameItemData.Instance.datas["it_box005"].count);
		Assert.Equal(1100, GamePlayer.Instance.data.money);
	}
}
