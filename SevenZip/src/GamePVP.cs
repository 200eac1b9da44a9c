/*
 * Turns the player's team into per-slot stat snapshots for PVP. GamePVP itself is only an empty,
 * lazily created singleton. GamePVPData.Init allocates six slots for each side and fills self from
 * GameTeam.Instance.teams, leaving a slot null where the team entry has no card.
 */
using System.Collections.Generic;
using UnityEngine;

public class GamePVP : GameBase
{
	private static GamePVP instance;
	
	private GamePVP()
	{
	}
	public static GamePVP Instance
	{
		get 
		{
			if (instance == null) 
			{
				instance = new GamePVP();
			}
			return instance;
		}
	}
}




public class GamePVPData
{
	public GamePVPCtrl[] self;
	public GamePVPCtrl[] other;
	
	public GamePVPData()
	{
	}
	
	public void Init()
	{
		// Fixed at six slots; the loop writes self[i] for every team index, so a teams array
		// longer than six throws IndexOutOfRangeException.
		self  = new GamePVPCtrl[6];
		other = new GamePVPCtrl[6];
		
		for (int i = 0; i < GameTeam.Instance.teams.Length; i++)
		{
			if (GameTeam.Instance.teams[i].card != null)
			{
				self[i] = new GamePVPCtrl();
				self[i].ModStr  = GameTeam.Instance.teams[i].card.data.model;
				self[i].NameStr = GameTeam.Instance.teams[i].card.data.name;
				
				// Base attack and growth come from the magic or the physical stats according to
				// attack type; any other type leaves both at 0.
				switch (GameTeam.Instance.teams[i].card.attackType)
				{
				case eCardAttackType.M:
					self[i].attBase   = GameTeam.Instance.teams[i].card.data.ma;
					self[i].attGrowth = GameTeam.Instance.teams[i].card.data.maGrowth;
					break;
				case eCardAttackType.P:
					self[i].attBase   = GameTeam.Instance.teams[i].card.data.pa;
					self[i].attGrowth = GameTeam.Instance.teams[i].card.data.paGrowth;
					break;
				}
				
				self[i].str  = GameTeam.Instance.teams[i].card.strength;
				self[i].ini  = GameTeam.Instance.teams[i].card.intelligence;
				self[i].aft  = GameTeam.Instance.teams[i].card.artifice;
				self[i].Hp   = GameTeam.Instance.teams[i].card.hpValue;
				self[i].pStrike = GameTeam.Instance.teams[i].card.data.pr;
				self[i].mStrike = GameTeam.Instance.teams[i].card.artifice;
				self[i].pResBase   = GameTeam.Instance.teams[i].card.data.pr;
				self[i].pResGrowth = GameTeam.Instance.teams[i].card.data.prGrowth;
				self[i].mResBase   = GameTeam.Instance.teams[i].card.data.mr;
				self[i].mResGrowth = GameTeam.Instance.teams[i].card.data.mrGrowth;
				self[i].level      = GameTeam.Instance.teams[i].card.level;
				self[i].star      = GameTeam.Instance.teams[i].card.star;
			}
		}
	}
}

public class GamePVPCtrl
{
	public string ModStr;
	public string NameStr;
	public List<string> SkillStr;
	public int attBase;
	public int attGrowth;
	public int str;
	public int ini;
	public int aft;
	public int Hp;
	public int pStrike;
	public int mStrike;
	public int pResBase;
	public int pResGrowth;
	public int mResBase;
	public int mResGrowth;
	public int level;
	public int star;
	
	public GamePVPCtrl()
	{
	}
}
