/*
 * Orders a PVP round's actions. BattleReady interleaves up to six members from each side into
 * SecondryAction, and each BattleAction call runs one action: PrimaryAction first, then
 * SecondryAction, and WhenRoundOver fires once both are empty. WaitForCheckResult empties both
 * queues between rounds.
 */
using UnityEngine;
using System.Collections.Generic;

//PVP戰鬥中
public class PVPController : HxSingleMono<PVPController>
{
	public enum TURN
	{
		NONE   = 0,
		Player = 1,
		Enemy = 2
	}
	
    
    public TURN turn;
	public Ghost CurrentGhost;
	public List<Ghost> SkillQueue       = new List<Ghost>();
    public List<Ghost> AttackQueue      = new List<Ghost>();
	public List<Monster> Present 	    = new List<Monster>();
	public List<Ghost> SecondryAction   = new List<Ghost>();
	public List<Ghost> PrimaryAction    = new List<Ghost>();
	public Evn WhenRoundOver 			= new Evn();
	
	
	public void Online()
	{
	}
	
	public void WaitForCheckResult()
	{
		PrimaryAction.Clear();
		SecondryAction.Clear();
	}
	
    public void BattleReady()
    {		
		turn = TURN.Player;
		
		switch(turn)
		{
		case TURN.Player:
			BattleSecondryAction(BattleArea.Ins.PLAYER.PVPAction(BattleAction), BattleArea.Ins.ENEMY.PVPAction(BattleAction));
			break;
		case TURN.Enemy:
			BattleSecondryAction(BattleArea.Ins.ENEMY.PVPAction(BattleAction), BattleArea.Ins.PLAYER.PVPAction(BattleAction));
			break;
		}
    }

	private void BattleSecondryAction(List<Ghost> self, List<Ghost> other)
	{
		// For i from 0 to 5 it adds self[i], then other[i], when present, so 2 versus 4 members
		// gives S0, O0, S1, O1, O2, O3.
		for(int i=0 ; i<6 ; i++)
		{
			if(i < self.Count)
			{
				SecondryAction.Add(self[i]);				
			}
			
			if(i < other.Count)
			{				
				SecondryAction.Add(other[i]);				
			}
		}
	}
	
	
	
	
	public void BattleAction()
	{	
		
		if(PrimaryAction.Count > 0)
		{
			PrimaryGo();
		}
		else
		{
			SecondryGo();
		}
	}
	
	private void PrimaryGo()
	{
		if(PrimaryAction.Count > 0)
		{
			CurrentGhost = PrimaryAction[0];
			PrimaryAction.RemoveAt(0);				
			CurrentGhost.AbilityProcess();
		}
	}
	
	private void SecondryGo()
	{
		if(SecondryAction.Count > 0)
		{
			CurrentGhost = SecondryAction[0];
			SecondryAction.RemoveAt(0);		
			CurrentGhost.SecondaryProgress();
		}
		else
		{
			WhenRoundOver.Go();
		}
	}
}
