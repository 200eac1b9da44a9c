/*
 * Runs a PVE round's turn order. BattleReady interleaves up to six members from each side into
 * NormalAction. Each BattleAction call, also handed to both sides' action lists, starts one
 * action: queued ability actions first, otherwise the next normal action, and WhenRoundOver fires
 * once both are empty. UsingENCard adds a played card's ghost to AbilityAction, and delayed draws
 * go through the Echo queue polled in Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVEController : HxSingleMono<PVEController>
{
	public GameObject TRoot;
	public TURN turn;
	public ENPusher pusher;
	public ENUseing User;

	public List<Ghost> AttackQueue = new List<Ghost>();
    public List<Ghost> NormalAction = new List<Ghost>();
    public List<Ghost> AbilityAction = new List<Ghost>();
	public Evn ActionOverCall = new Evn();
	public Evn RoundOverCall = new Evn();
	public Evn WhenRoundOver = new Evn();
	public Echo EchoSystem = new Echo(Echo.THREAD.Single);
    public bool NewProgress = false;
    public Ghost CurrentGhost = null;

	public enum TURN
	{
		NONE   = 0,
		Player = 1,
		Enemy = 2
	}
	
	public void Update()
	{
		EchoSystem.Read();
	}
		
	public void Start()
	{
		ENCardManager.Ins.Online();
	}
	
	public void Online() 
	{
	}
	
	public void WaitForCheckResult()
	{
		AbilityAction.Clear();
		NormalAction.Clear();
	}
	
    public void BattleReady()
    {		
		turn = TURN.Player;
		switch(turn)
		{
		case TURN.Player:
			BattleNormalAction(BattleArea.Ins.PLAYER.PVEAction(BattleAction), BattleArea.Ins.ENEMY.PVPAction(BattleAction));
			break;
		case TURN.Enemy:
			BattleNormalAction(BattleArea.Ins.ENEMY.PVPAction(BattleAction), BattleArea.Ins.PLAYER.PVEAction(BattleAction));
			break;
		}
    }
	
	public void BattleAction()
	{	
		if(AbilityAction.Count > 0)
		{
			AbilityGo();
		}
		else
		{
			NormalGo();
		}
	}
	
	private void BattleNormalAction(List<Ghost> self, List<Ghost> other)
	{
		// Alternates the sides: with 3 players and 2 enemies the order is P0, E0, P1, E1, P2, and
		// members past the sixth are left out.
		for(int i=0 ; i<6 ; i++)
		{
			if(i < self.Count)
			{
				NormalAction.Add(self[i]);				
			}
			
			if(i < other.Count)
			{				
				NormalAction.Add(other[i]);				
			}
		}
	}
	
	private void AbilityGo()
	{
		if(AbilityAction.Count > 0)
		{
			CurrentGhost = AbilityAction[0];
			AbilityAction.RemoveAt(0);
            // Drops the front card of the used-energy stack as its ability runs.
            User.Delete();
			CurrentGhost.AbilityProcess();
		}
	}
	
	private void NormalGo()
	{
		if(NormalAction.Count > 0)
		{
			CurrentGhost = NormalAction[0];
			NormalAction.RemoveAt(0);			
			if(ENCounter.Ins != null)ENCounter.Ins.CheckEN();
			CurrentGhost.SecondaryProgress();			
		}
		else
		{
			WhenRoundOver.Go();
		}
	}
	
    public void DrawCard(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Queues one delayed pusher draw per count through the Echo queue.
            EchoSystem.Add(new Echo.Msg(pusher.DrawCard),0.2f);
        }
    }

	public void WashCard()
	{
	}
	
	public void UsingENCard(SkillCard card)
	{
		CurrentGhost = card.ENSendOut.GHOST;
		User.Insert(card.ENSendOut);
		CurrentGhost.AbilityCardReady(card.ENSendOut.CurrentSkDt);
		AbilityAction.Add(CurrentGhost);
	}

	public void Show()
	{
		TRoot.SetActive(true);
	}
	
	public void Hide()
	{
		TRoot.SetActive(false);
	}
}
