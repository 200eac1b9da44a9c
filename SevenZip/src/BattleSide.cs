using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// What both battle sides do: seat a party on the boards (member i on board i), give the ghosts
/// shells, start each round, and tell when members go down.
/// </summary>
public class BattleSide : Area
{
    /// <summary>
    /// Links the party's ghosts to this side, the other side and their boards. The member list is
    /// filled up with empty slots to the number of boards, as BattleRadar reads a slot per board id.
    /// </summary>
    public void Seat(BattleParty party, Area target)
    {
        PARTY = party;
        MEMBER = party.MEMBER;
        while (MEMBER.Count < BOARD.Count)
        {
            MEMBER.Add(null);
        }
        for (int i = 0; i < MEMBER.Count; i++)
        {
            Ghost ghost = MEMBER[i];
            if (ghost != null)
            {
                ghost.CurrentArea = this;
                ghost.TargetArea = target;
                ghost.BOARD = i < BOARD.Count ? BOARD[i] : null;
            }
        }
    }

    /// <summary>
    /// Gives each seated ghost a shell (its monster frame) and puts it, hidden, on its board.
    /// </summary>
    public void MakeShell()
    {
        for (int i = 0; i < MEMBER.Count; i++)
        {
            Ghost ghost = MEMBER[i];
            if (ghost != null && ghost.BOARD != null)
            {
                GameObject go = HxSingleton<HxIO>.Ins.LoadPetShell(ghost.ModName);
                Monster mon = go.GetComponent<Monster>();
                mon.Assemble(ghost);
                ghost.SHELL = mon;
                go.SetActive(false);
                ghost.BOARD.SetBattleMonster(ghost);
            }
        }
    }

    /// <summary>
    /// Shows every shell on its board, then goes on.
    /// </summary>
    public void MonsterLaunch(Evn.Call call)
    {
        for (int i = 0; i < BOARD.Count; i++)
        {
            BOARD[i].WakeUpMonster();
        }
        call();
    }

    /// <summary>
    /// Round start: each living ghost ends the round before (cooldowns, lasting effects); those
    /// still alive act this round, fastest first (Copy.speed), and call back when their turn ends.
    /// </summary>
    public List<Ghost> PVPAction(Evn.Call call)
    {
        for (int i = 0; i < MEMBER.Count; i++)
        {
            if (MEMBER[i] != null && MEMBER[i].Alive)
            {
                MEMBER[i].RoundOver();
            }
        }
        List<Ghost> action = new List<Ghost>();
        for (int i = 0; i < MEMBER.Count; i++)
        {
            if (MEMBER[i] != null && MEMBER[i].Alive)
            {
                MEMBER[i].ActionOverCall.AwayLink(call);
                action.Add(MEMBER[i]);
            }
        }
        return action.OrderByDescending(ghost => ghost.Copy.speed).ToList();
    }

    public override void MemberDown(Ghost member)
    {
        HxSingleton<StageData>.Ins.DeadCurrent = member.SHELL;
        WhenMemberDown.Go();
        if (!IsAlive())
        {
            WhenAllMemberDown.Go();
        }
    }
}
