/*
 * Base component for one side of a battle. It holds the side's party, anchor transforms, board
 * slots, member list and the events raised when members are born or fall. The virtual hooks for
 * member down, skill use and focus are empty here, so a side does nothing on those calls unless a
 * subclass overrides them. IsAlive scans MEMBER to decide whether the side can still fight.
 */
using UnityEngine;
using System.Collections.Generic;

public class Area : MonoBehaviour
{
    public BattleParty PARTY;
    public Transform SelfCenter;
    public Transform Center;
    public Transform TargetCenter;
	public List<BattleBoard> BOARD = new List<BattleBoard>();
	public List<Ghost> MEMBER = new List<Ghost>();
    public Echo EchoSystem = new Echo(Echo.THREAD.Single);

    public Evn WhenBornOver = new Evn();
    public Evn WhenMemberDown = new Evn();
    public Evn WhenAllMemberDown = new Evn();
    public bool isEditor = false;

    void Awake()
    {
        if(Application.isEditor)
        {
            isEditor = true;
        }
        else
        {
            isEditor = false;
        }
    }

    public virtual void MemberDown(Ghost member)
    {
    }
    public virtual void MemberUseSkill(Ghost member, skDt Current)
    {
    }
    public virtual void MemberUseSkillOver()
    {
    }

    public virtual void MemberUseSkillOver(Ghost member)
    {
    }

    public virtual void MemberAllDown()
    {
    }

    public virtual void FocusMember(Ghost member)
    {
    }

    public virtual void FocusOver()
    {
    }

    /// <summary>
    /// Returns true at the first member that is non-null and Alive. Null slots are skipped, so an
    /// empty list, or one holding only nulls or fallen members, gives false.
    /// </summary>
    public virtual bool IsAlive()
    {
        for(int i = 0; i < MEMBER.Count; ++i)
        {
            if(MEMBER[i] != null)
            {
                if (MEMBER[i].Alive)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
