using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests
{
	PlayerArea player;
	EnemyArea enemy;
	PVPController ctrl;
	PVEController pve;

	static Fighter F(string n, int hp, int atk, int spd, params GameSkillCtrl[] skills)
	{
		Fighter f = new Fighter { name = n, monsterName = n, attack = atk, speed = spd, pd = 20, hit = 30, initStar = 1, attackType = eCardAttackType.P };
		f.hp = hp;
		if (skills.Length > 0) f.allSkills = new List<GameSkillCtrl>(skills);
		return f;
	}

	static void Fresh()
	{
		EngineHost.Reset();
		HxSingleton<FightData>.SINGLE = null;
		HxSingleton<BattleMonster>.SINGLE = null;
		MainThread.keyVal = 7;
		GamePlayer.Instance.data = new GamePlayerCtrl { playerLevel = 1 };
		ClientSkillData.Instance.dic = new Dictionary<string, ClientSkillCtrl>();
		UnityEngine.Random.seed = 12345;
	}

	/// <summary>
	/// A skill table row (auto in PVP when isActive is 1) and the card skill that points at it.
	/// </summary>
	static GameSkillCtrl Skill(string id, int prob, int cooldown, params GameSkillEffectCtrl[] steps)
	{
		ClientSkillData.Instance.dic[id] = new ClientSkillCtrl { name = id, EF_01 = id, isActive = 1, probability = prob, cooldown = cooldown };
		return new GameSkillCtrl { skillid = id, effects = steps };
	}

	static GameSkillEffectCtrl Step(SkillEffectType type, SkillEffectTarget target, float value, int rounds)
	{
		return new GameSkillEffectCtrl { effectType = type, targetType = target, currentDamage = value, fc_duration = rounds };
	}

	/// <summary>A side's boards, each aiming at the other side's slots in order.</summary>
	internal static void Boards(BattleSide side, int count, int targets)
	{
		for (int i = 0; i < count; i++)
		{
			BattleBoard b = new GameObject("Board" + i).AddComponent<BattleBoard>();
			b.transform.parent = side.transform;
			b.PrimaryTargetID = new int[targets];
			for (int k = 0; k < targets; k++) b.PrimaryTargetID[k] = k + 1;
			b.Column = i + 1;
			side.BOARD.Add(b);
		}
	}

	/// <summary>
	/// Both sides built by the game's BattleMonster from fight data and seated as a PVP fight.
	/// </summary>
	void Setup(List<Fighter> mine, List<Fighter> theirs, bool story = false)
	{
		HxSingleton<FightData>.Ins.InitPlayerData(new FightDataCtrl { fighters = mine });
		HxSingleton<FightData>.Ins.InitPVPEnemyData(new FightDataCtrl { fighters = theirs });
		BattleArea area = new GameObject("BattleArea").AddComponent<BattleArea>();
		area.PLAYER = player = new GameObject("P").AddComponent<PlayerArea>();
		area.ENEMY = enemy = new GameObject("E").AddComponent<EnemyArea>();
		Boards(player, mine.Count, theirs.Count);
		Boards(enemy, theirs.Count, mine.Count);
		ctrl = new GameObject("PVP").AddComponent<PVPController>();
		pve = new GameObject("PVE").AddComponent<PVEController>();
		pve.User = new GameObject("Using").AddComponent<ENUseing>();
		BattleMonster bm = HxSingleton<BattleMonster>.Ins;
		bm.CreatePlayerMonster(BattleMonster.PlayerType.PVP);
		bm.SearchEnemy(PetMaker.TYPE.PVP);
		if (story) bm.PLAYER.PVEFormation(); else bm.PLAYER.PVPFormation();
		bm.ENEMY.PVPFormation();
		player.Seat(bm.PLAYER, enemy);
		enemy.Seat(bm.ENEMY, player);
	}

	bool Round()
	{
		if (!player.IsAlive() || !enemy.IsAlive()) return false;
		ctrl.BattleReady();
		ctrl.BattleAction();
		ctrl.WaitForCheckResult();
		return true;
	}

	void StoryRound()
	{
		pve.BattleReady();
		pve.BattleAction();
		pve.WaitForCheckResult();
	}

	[Fact]
	public void BattlePvpFightEndsWithTheStrongerSideStanding()
	{
		Fresh();
		Setup(new List<Fighter> { F("P1", 1500, 160, 10), F("P2", 1400, 170, 20) },
			new List<Fighter> { F("E1", 450, 55, 12), F("E2", 450, 55, 8) });

		int rounds = 0;
		while (rounds < 30 && Round()) rounds++;

		Assert.True(player.IsAlive());
		Assert.False(enemy.IsAlive());
		Assert.True(rounds > 1);
		Assert.All(enemy.MEMBER, g => Assert.Equal(0, g.Copy.hp));
		Assert.Contains(player.MEMBER, g => g.Copy.hp < g.Base.hp);
		Assert.All(player.MEMBER, g => Assert.True(g.Copy.hp <= g.Base.hp));
	}

	/// <summary>
	/// An auto skill from a skill table row, chosen by PVPFormation and run through Fc_21 on the
	/// primary target, stuns the enemy before its turn every round: it never hits back.
	/// </summary>
	[Fact]
	public void BattleAutoStunSkillFromTheTableSkipsTheTargetsTurn()
	{
		Fresh();
		GameSkillCtrl stun = Skill("stun", 100, 0, Step(SkillEffectType.Fc_21, SkillEffectTarget.Primary, 0, 0));
		Setup(new List<Fighter> { F("P1", 500, 60, 10, stun) }, new List<Fighter> { F("E1", 500, 80, 30) });

		for (int r = 0; r < 5; r++) Assert.True(Round());

		Ghost p = player.MEMBER[0];
		Assert.Same(p.ABILITY.TotalAbility[0], Assert.Single(p.ABILITY.AutoAbility));
		Assert.Equal(500, p.Copy.hp);
		Assert.Equal(500, enemy.MEMBER[0].Copy.hp);

		// Without the skill the same enemy hits back from the first round.
		Fresh();
		Setup(new List<Fighter> { F("P1", 500, 60, 10) }, new List<Fighter> { F("E1", 500, 80, 30) });
		Assert.True(Round());
		Assert.True(player.MEMBER[0].Copy.hp < 500);
	}

	/// <summary>
	/// One cast of a skill with a damage over time (Fc_2, 3 rounds) and a lowered damage enhance
	/// level (Fc_18, 2 rounds): the dot hits when cast and at each of the next rounds while it
	/// lasts; the level stays lowered for its rounds and is given back after.
	/// </summary>
	[Fact]
	public void BattleLastingEffectsActForTheirRoundsAndAreUndone()
	{
		Fresh();
		GameSkillCtrl curse = Skill("curse", 100, 99,
			Step(SkillEffectType.Fc_2, SkillEffectTarget.Primary, 50, 3),
			Step(SkillEffectType.Fc_18, SkillEffectTarget.Primary, 2, 2));
		Fighter target = F("E1", 5000, 10, 5);
		target.pd = 10000;
		Setup(new List<Fighter> { F("P1", 5000, 10, 10, curse) }, new List<Fighter> { target });
		Ghost e = enemy.MEMBER[0];

		// Basic hits through that defence come to 1; the dot is its skill hit (1) plus 50.
		List<int> lost = new List<int>();
		List<int> pe = new List<int>();
		for (int r = 0; r < 5; r++)
		{
			int before = e.Copy.hp;
			Assert.True(Round());
			lost.Add(before - e.Copy.hp);
			pe.Add(e.Copy.pe);
		}
		Assert.Equal(new[] { 51, 52, 52, 1, 1 }, lost);
		Assert.Equal(new[] { -2, -2, 0, 0, 0 }, pe);
		Assert.Empty(e.EFF);
	}

	/// <summary>
	/// A heal skill (Fc_1) on the friend with the lowest share of hp left (BattleRadar compares
	/// Copy.hp / Base.hp, not hp) heals it, but never above its most hp.
	/// </summary>
	[Fact]
	public void BattleHealPicksTheLowestHpShareAndStopsAtMostHp()
	{
		Fresh();
		GameSkillCtrl heal = Skill("heal", 100, 0, Step(SkillEffectType.Fc_1, SkillEffectTarget.Friend_Lowest_Hp, 900, 0));
		Setup(new List<Fighter> { F("H", 800, 10, 30, heal), F("W1", 1000, 10, 5), F("W2", 400, 10, 5) },
			new List<Fighter> { F("E1", 5000, 40, 1) });
		Ghost w1 = player.MEMBER[1];
		Ghost w2 = player.MEMBER[2];
		w1.Copy.hp = 300;
		w2.Copy.hp = 200;

		Assert.True(Round());

		Assert.Equal(1000, w1.Copy.hp);
		Assert.Equal(200, w2.Copy.hp);
	}

	/// <summary>
	/// In a story fight (PVEController, PVEFormation) an active skill is not used by itself: it
	/// fires only from a played card, which keys the ghost until it has run, and then the ghost
	/// still takes its normal turn.
	/// </summary>
	[Fact]
	public void BattlePveSkillFiresOnlyFromAPlayedCard()
	{
		Fresh();
		GameSkillCtrl blast = Skill("blast", 100, 0, Step(SkillEffectType.Fc_42, SkillEffectTarget.Primary, 300, 0));
		Setup(new List<Fighter> { F("P1", 5000, 60, 10, blast) }, new List<Fighter> { F("E1", 5000, 10, 5) }, true);
		Ghost p = player.MEMBER[0];
		Ghost e = enemy.MEMBER[0];
		Assert.Empty(p.ABILITY.AutoAbility);

		// Basic hit: 60 * 100 / (100 + pd 20) = 50; the skill adds its 300.
		StoryRound();
		Assert.Equal(4950, e.Copy.hp);

		p.AbilityCardReady(p.ABILITY.TotalAbility[0]);
		pve.AbilityAction.Add(p);
		Assert.Equal(1, p.SkillKey);
		StoryRound();
		Assert.Equal(4950 - 350 - 50, e.Copy.hp);
		Assert.Equal(0, p.SkillKey);
	}

	/// <summary>
	/// Player monsters built twice from the same fight data (as the tower's kept team is) get the
	/// team bonus once each time: the fighter in the data keeps its own strength.
	/// </summary>
	[Fact]
	public void BattleTeamBonusIsNotAddedAgainOnASecondFightFromTheSameData()
	{
		Fresh();
		Fighter pet = F("P1", 1000, 50, 10);
		pet.strength = 10;
		HxSingleton<FightData>.Ins.InitPlayerData(new FightDataCtrl { fighters = new List<Fighter> { pet }, power = 5 });
		BattleMonster bm = HxSingleton<BattleMonster>.Ins;
		bm.CreatePlayerMonster(BattleMonster.PlayerType.PVP);
		bm.CreatePlayerMonster(BattleMonster.PlayerType.PVP);

		Assert.Equal(15, bm.PLAYER.MEMBER[0].Copy.strength);
		Assert.Equal(10, pet.strength);
	}

	/// <summary>
	/// A skill that hits every enemy (Fc_42) and then draws hp back from the damage it dealt
	/// (Fc_16, coefficient 1) heals its caster once by that total, not once for each enemy hit.
	/// </summary>
	[Fact]
	public void BattleDrainHealsTheDamageDealtOnceForAllTargets()
	{
		Fresh();
		GameSkillCtrl drain = Skill("drain", 100, 99,
			Step(SkillEffectType.Fc_42, SkillEffectTarget.Enemy_All, 100, 0),
			new GameSkillEffectCtrl { effectType = SkillEffectType.Fc_16, targetType = SkillEffectTarget.Self, coefficient = 1 });
		Setup(new List<Fighter> { F("P1", 5000, 10, 30, drain) }, new List<Fighter> { F("E1", 5000, 0, 1), F("E2", 5000, 0, 1) });
		Ghost p = player.MEMBER[0];
		p.Copy.hp = 1000;

		Assert.True(Round());

		// Each enemy takes a skill hit of 8 + 100; the enemies, with no attack, hit back for 1 each.
		Assert.Equal(new[] { 4892, 4892 }, new[] { enemy.MEMBER[0].Copy.hp, enemy.MEMBER[1].Copy.hp });
		Assert.Equal(1000 + 216 - 2, p.Copy.hp);
	}

	/// <summary>
	/// A skill's show (its sk, found by the skill's name) is made at the first cast and run again at
	/// each later one: a second cast, on another target, spawns its effect for that target only, not
	/// again at the first target's spot.
	/// </summary>
	[Theory]
	[InlineData(typeof(skChangePosition))]
	[InlineData(typeof(skLiquidRing))]
	[InlineData(typeof(skPoisonDart))]
	public void BattleSkillShowCastAgainSpawnsEffectsOnlyForTheCurrentTargets(System.Type kind)
	{
		Fresh();
		Setup(new List<Fighter> { F("P1", 5000, 10, 10, Skill("show", 100, 0)) }, new List<Fighter> { F("E1", 5000, 10, 5), F("E2", 5000, 10, 5) });
		Ghost p = player.MEMBER[0];
		p.BOARD.Dir = p.BOARD.transform;
		foreach (Ghost g in new[] { p, enemy.MEMBER[0], enemy.MEMBER[1] })
		{
			if (g != p) g.BOARD.transform.position = new Vector3(0, 0, 10 * g.BOARD.Column);
			g.SHELL = new GameObject(g.Name).AddComponent<Monster>();
			g.SHELL.transform.position = g.BOARD.transform.position;
			g.SHELL.CHARFRAME = g.SHELL.gameObject.AddComponent<CharFrame>();
			g.SHELL.CHARFRAME.LaunchAnchor = g.SHELL.CHARFRAME.BodyAnchor = g.SHELL.CHARFRAME.StepAnchor = g.SHELL.transform;
			GameObject body = new GameObject("Body");
			body.transform.parent = g.SHELL.transform;
			body.AddComponent<Animation>();
			g.SHELL.BODY = body.AddComponent<PetBody>();
			g.SHELL.BODY.ANIME = body.AddComponent<MOTION>();
		}
		// the show's prefab: the skill's body effect (a projectile, switched off) and its steps
		GameObject effect = new GameObject("Effect");
		effect.AddComponent<TrackMovement>();
		effect.SetActive(false);
		GameObject prefab = new GameObject("show");
		sk show = (sk)prefab.AddComponent(kind);
		kind.GetField("TxBody").SetValue(show, effect);
		show.cmds = new cmd[] { prefab.AddComponent<cmdWaitOnTrigger>(), prefab.AddComponent<cmdStandby>() };
		EngineHost.AddPrefab(HxSingleton<SkillSystem>.Ins.Path + "show", prefab);

		foreach (Ghost target in enemy.MEMBER)
		{
			bool over = false;
			p.ActionOverCall.TempLink(() => over = true);
			p.AbilityCardReady(p.ABILITY.TotalAbility[0]);
			p.AbilityProcess();
			for (int f = 0; f < 300 && !over; f++) EngineHost.RunFrames(1);
			Assert.True(over);
			Assert.Same(target, p.ABILITY.TotalAbility[0].PrimaryTarget);
			target.Copy.hp = 0;
		}

		List<float> spots = new List<float>();
		foreach (TrackMovement t in Object.FindObjectsOfType<TrackMovement>()) spots.Add(t.transform.position.z);
		spots.Sort();
		Assert.Equal(new[] { 10f, 20f }, spots);
	}

	/// <summary>
	/// A strike step whose frame has no primary target still plays out and ends with
	/// ActionOver, which moves the frame on.
	/// </summary>
	[Theory]
	[InlineData(typeof(AxRapier))]
	[InlineData(typeof(AxCloseAttack))]
	[InlineData(typeof(AxCloseAttackHitGround))]
	public void BattleStrikeWithoutATargetStillEndsItsStep(System.Type step)
	{
		Fresh();
		AxFrame frame = new GameObject("Frame").AddComponent<AxFrame>();
		Ax strike = (Ax)new GameObject("Strike").AddComponent(step);
		strike.ClipName = Ax.CLIPNAME.None;
		step.GetField("Explow").SetValue(strike, new GameObject("Burst"));
		frame.ax.Add(strike);
		frame.SystemOnline(new GameObject("Caster").AddComponent<Monster>(), new LxFrame());
		bool next = false;
		strike.AxNext.TempLink(() => next = true);

		frame.ProbeReady();
		for (int f = 0; f < 300 && !next; f++) EngineHost.RunFrames(1);

		Assert.True(next);
	}

	/// <summary>
	/// A board aiming at fewer than six slots, pointed at one slot and then resumed, gets back its
	/// own targets; resumed with nothing saved, it keeps them.
	/// </summary>
	[Fact]
	public void BattleBoardResumeGivesBackItsOwnTargets()
	{
		Fresh();
		BattleBoard b = new GameObject("Board").AddComponent<BattleBoard>();
		b.PrimaryTargetID = new[] { 3, 1, 2 };
		b.ResumeTargetID();
		Assert.Equal(new[] { 3, 1, 2 }, b.PrimaryTargetID);

		b.ChangeTargetID(2);
		Assert.Equal(new[] { 2, 2, 2 }, b.PrimaryTargetID);
		b.ResumeTargetID();
		Assert.Equal(new[] { 3, 1, 2 }, b.PrimaryTargetID);
	}
}
