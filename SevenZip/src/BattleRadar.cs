/*
 * Picks battle targets for a skill described by an skDt, reading the caster's own side from
 * SKCaster.CurrentArea.MEMBER and the opposing side from SKCaster.TargetArea.MEMBER. FindPrimary
 * walks the caster's BOARD.PrimaryTargetID priority list and stores the first living match in
 * PrimaryTarget. FindSecondary then maps a SkillEffectTarget to one search routine, which fills a
 * fresh list. The row, column and behind searches are anchored on PrimaryTarget. FindPrimary, or
 * an Enemy_Lowest_Hp search (which also overwrites PrimaryTarget), has to run first, or those
 * searches come back empty. Most routines skip null slots and members whose Alive is false.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleRadar :HxSingleton<BattleRadar>
{

    /// <summary>
    /// 搜尋0 - 技害目標
    /// </summary>
    public bool FindPrimary(skDt logicskdt)
    {


        // PrimaryTargetID holds 1-based slot numbers in priority order, and each one is shifted to
        // a 0-based index into the opposing MEMBER list. With IDs {2, 1, 3}, index 1 is tried
        // first, then 0, then 2. The first living hit becomes PrimaryTarget and ends the search.
        // False means the area was null or empty, or no listed slot held a living member;
        // PrimaryTarget is then left as it was.
        Ghost Caster = logicskdt.SKCaster;
        List<Ghost> Target = logicskdt.SKCaster.TargetArea.MEMBER;
        if (Target == null || Target.Count <= 0)
        { return false; }
        for (int i = 0; i < Caster.BOARD.PrimaryTargetID.Length; i++)
        {
            int id = Caster.BOARD.PrimaryTargetID[i] - 1;
            if (Target[id] != null && Target[id].Alive)
            {
                logicskdt.PrimaryTarget = Target[id];
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 搜尋1 - 依目標類型搜尋技能目標
    /// </summary>
    public List<Ghost> FindSecondary(skDt logicskdt, SkillEffectTarget TargetType)
    {
        // A new list is built on every call and filled in place by the chosen routine, whose
        // return value is not used here. A target type with no case below yields an empty list.
        List<Ghost> TargetList = new List<Ghost>();
        switch (TargetType)
        {
            #region 主要目標類
            case SkillEffectTarget.Primary:
                SearchPrimaryEnemy(logicskdt, TargetList);
                break;
            #endregion 

            #region 己方類
            case SkillEffectTarget.Self:
                SearchSelf(logicskdt, TargetList);
                break;
            case SkillEffectTarget.Friend_All:
                SearchAllFriend(logicskdt, TargetList);
                break;
            case SkillEffectTarget.Friend_All_But_Self:
                Debug.Log("Friend_All_But_Self,not used");
                SearchFriendAllButSelf(logicskdt, TargetList);
                break;
            case SkillEffectTarget.Friend_Lowest_Hp:
                SearchFriendLowestHp(logicskdt, TargetList);
                break;
            case SkillEffectTarget.Friend_Random_Three:
                SearchFriendRandomThree(logicskdt, TargetList);
                break;
            #endregion

            #region 敵方類
            case SkillEffectTarget.Enemy_Primary_Behind_One:
                SearchPrimaryBehind(logicskdt, TargetList);
                break;
            case SkillEffectTarget.Enemy_All:
                SearchAllEnemy(logicskdt, TargetList);
                break;
            case SkillEffectTarget.Enemy_Row:
                SearchRowEnemy(logicskdt, TargetList);
                break;
            case SkillEffectTarget.Enemy_Column:
                SearchColumnEnemy(logicskdt, TargetList);
                break;
            case SkillEffectTarget.Enemy_Random_Three:
                SearchEnemyRandomThree(logicskdt, TargetList);
                break;
            case SkillEffectTarget.Friend_Column:
                SearchColumnFriend(logicskdt, TargetList);
                break;
            case SkillEffectTarget.Enemy_Highest_DefEnhance:
                SearchEnemyHighestDefEnhance(logicskdt, TargetList);
                break;
            case SkillEffectTarget.Enemy_Lowest_Hp:
                SearchEnemyLowestHp(logicskdt, TargetList);
                break;
            #endregion
            default:
                break;
        }
        return TargetList;
    }

    //搜尋技能目標


    #region 技能目標:主要目標
    List<Ghost> SearchPrimaryEnemy(skDt logicskdt, List<Ghost> result)
    {
        // Same priority walk as FindPrimary, but the winner is put into the list instead of
        // PrimaryTarget, so this yields at most one ghost and leaves the skDt untouched.
        Ghost Caster = logicskdt.SKCaster;
        List<Ghost> Target = logicskdt.SKCaster.TargetArea.MEMBER;
        result.Clear();
        for (int i = 0; i < Caster.BOARD.PrimaryTargetID.Length; i++)
        {
            int id = Caster.BOARD.PrimaryTargetID[i] - 1;
            if (Target[id] != null && Target[id].Alive)
            {
                result.Add(Target[id]);
                break;
            }
        }
        return result;
    }
    #endregion

    #region 技能目標:己方類
    /// <summary>
    /// Adds the caster with no null or Alive check.
    /// </summary>
    List<Ghost> SearchSelf(skDt logicskdt, List<Ghost> result)
    {
        Ghost Caster = logicskdt.SKCaster;
        result.Clear();
        result.Add(Caster);
        return result;
    }
    /// <summary>
    /// Living members of the caster's own area, in slot order; the caster itself is included when
    /// alive.
    /// </summary>
    List<Ghost> SearchAllFriend(skDt logicskdt, List<Ghost> result)
    {
        List<Ghost> Target = logicskdt.SKCaster.CurrentArea.MEMBER;

        result.Clear();
        for (int i = 0; i < Target.Count; i++)
        {
            if (Target[i] != null && Target[i].Alive)
            {
                result.Add(Target[i]);
            }

        }
        return result;
    }
    /// <summary>
    /// Like SearchAllFriend, but drops the caster by reference comparison.
    /// </summary>
    List<Ghost> SearchFriendAllButSelf(skDt logicskdt, List<Ghost> result)
    {
        Ghost Caster = logicskdt.SKCaster;
        List<Ghost> Target = logicskdt.SKCaster.CurrentArea.MEMBER;
        result.Clear();
        for (int i = 0; i < Target.Count; i++)
        {
            if (Target[i] != null && Target[i] != Caster && Target[i].Alive)
            {
                result.Add(Target[i]);
            }
        }
        return result;
    }
    /// <summary>
    /// Picks the single living ally with the lowest health fraction; an area with no living member
    /// gives an empty list.
    /// </summary>
    List<Ghost> SearchFriendLowestHp(skDt logicskdt, List<Ghost> result)
    {

        List<Ghost> Target = logicskdt.SKCaster.CurrentArea.MEMBER;
        result.Clear();
        Ghost BestTarget = null;

        for (int i = 0; i < Target.Count; i++)
        {
            Ghost Temp = Target[i];
            if (Temp != null && Temp.Alive)
            {
                if (BestTarget == null)
                {
                    BestTarget = Temp;
                }
                else
                {
                    // Health is compared as Copy.hp over Base.hp, not as raw points, so a member
                    // at 30 of 100 (0.30) loses to one at 50 of 200 (0.25). The test is strict, so
                    // on a tie the earlier slot is kept.
                    float TempHP = (float)Temp.Copy.hp / (float)Temp.Base.hp;
                    float BestHP = (float)BestTarget.Copy.hp / (float)BestTarget.Base.hp;

                    if (TempHP < BestHP)
                    {
                        BestTarget = Temp;
                    }
                }
            }

        }
        if (BestTarget != null)
        {
            result.Add(BestTarget);
            return result;
        }

        return result;
    }
    /// <summary>
    /// Randomly picks up to three living allies. The non-null members are copied into a pool. Each
    /// pass draws one at random (Unity's int Random.Range excludes its upper bound) and removes it,
    /// so no ghost is drawn twice; dead draws are discarded.
    /// </summary>
    List<Ghost> SearchFriendRandomThree(skDt logicskdt, List<Ghost> result)
    {
        List<Ghost> Target = logicskdt.SKCaster.CurrentArea.MEMBER;
        result.Clear();
        List<Ghost> Stamp = new List<Ghost>();
        for (int i = 0; i < Target.Count; i++)
        {
            if (Target[i] != null)
            {
                Stamp.Add(Target[i]);
            }
        }
        bool isWhile = true;
        int Catch = 0;
        // The loop stops at three picks, when the pool is used up, or after six draws, whichever
        // comes first. With a pool of eight whose first six draws include four dead members, only
        // two are returned.
        while (isWhile)
        {
            int rand = Random.Range(0, Stamp.Count);
            Ghost temp = Stamp[rand];
            Stamp.RemoveAt(rand);
            if (temp.Alive)
            {
                result.Add(temp);
                if (result.Count >= 3)
                    break;
            }

            if (Stamp.Count == 0)
            {
                break;
            }
            Catch++;
            if (Catch >= 6)
            {
                break;
            }
        }
        return result;
    }
    #endregion

    #region 技能目標:敵方類
    /// <summary>
    /// Returns one enemy in the primary target's column whose BOARD.Row is 2. If several qualify,
    /// the last one in slot order wins. If none does, the primary target itself is returned,
    /// without an Alive check. A null PrimaryTarget gives an empty list.
    /// </summary>
    List<Ghost> SearchPrimaryBehind(skDt logicskdt, List<Ghost> result)
    {
        List<Ghost> Target = logicskdt.SKCaster.TargetArea.MEMBER;
        result.Clear();
        List<Ghost> Stamp = new List<Ghost>();
        for (int i = 0; i < Target.Count; i++)
        {
            Stamp.Add(Target[i]);
        }
        Ghost firstone = logicskdt.PrimaryTarget;
        if (firstone != null)
        {
            for (int i = 0; i < Stamp.Count; i++)
            {
                if (Stamp[i] != null && Stamp[i].Alive && firstone.BOARD.Column == Stamp[i].BOARD.Column &&
                    Stamp[i].BOARD.Row == 2)
                {
                    firstone = Stamp[i];
                }
            }
        }
        if (firstone != null) { result.Add(firstone); }
        return result;
    }
    /// <summary>
    /// Living members of the opposing area, in slot order.
    /// </summary>
    List<Ghost> SearchAllEnemy(skDt logicskdt, List<Ghost> result)
    {
        List<Ghost> Target = logicskdt.SKCaster.TargetArea.MEMBER;
        result.Clear();
        for (int i = 0; i < Target.Count; i++)
        {
            if (Target[i] != null && Target[i].Alive)
            {
                result.Add(Target[i]);
            }

        }
        return result;
    }
    /// <summary>
    /// Every living enemy sharing the primary target's BOARD.Row, including the primary target when
    /// alive; empty when PrimaryTarget is null.
    /// </summary>
    List<Ghost> SearchRowEnemy(skDt logicskdt, List<Ghost> result)
    {
        List<Ghost> Target = logicskdt.SKCaster.TargetArea.MEMBER;
        result.Clear();
        List<Ghost> Stamp = new List<Ghost>();
        for (int i = 0; i < Target.Count; i++)
        {
            Stamp.Add(Target[i]);
        }
        Ghost firstone = logicskdt.PrimaryTarget;
        if (firstone == null) return result;
        for (int i = 0; i < Stamp.Count; i++)
        {
            if (Stamp[i] != null && Stamp[i].Alive && firstone.BOARD.Row == Stamp[i].BOARD.Row)
            {
                result.Add(Stamp[i]);
            }
        }
        return result;
    }
    /// <summary>
    /// Same as SearchRowEnemy, but matches BOARD.Column.
    /// </summary>
    List<Ghost> SearchColumnEnemy(skDt logicskdt, List<Ghost> result)
    {
        List<Ghost> Target = logicskdt.SKCaster.TargetArea.MEMBER;
        result.Clear();
        List<Ghost> Stamp = new List<Ghost>();
        for (int i = 0; i < Target.Count; i++)
        {
            Stamp.Add(Target[i]);
        }
        Ghost firstone = logicskdt.PrimaryTarget;
        if (firstone == null) return result;
        for (int i = 0; i < Stamp.Count; i++)
        {
            if (Stamp[i] != null && Stamp[i].Alive && firstone.BOARD.Column == Stamp[i].BOARD.Column)
            {
                result.Add(Stamp[i]);
            }
        }
        return result;
    }
    /// <summary>
    /// Same draw-and-remove scheme as SearchFriendRandomThree, applied to the opposing area, with
    /// the same limits of three picks and six draws.
    /// </summary>
    List<Ghost> SearchEnemyRandomThree(skDt logicskdt, List<Ghost> result)
    {

        List<Ghost> Target = logicskdt.SKCaster.TargetArea.MEMBER;
        result.Clear();
        List<Ghost> Stamp = new List<Ghost>();
        for (int i = 0; i < Target.Count; i++)
        {
            if (Target[i] != null)
            {
                Stamp.Add(Target[i]);
            }
        }
        bool isWhile = true;
        int Catch = 0;
        while (isWhile)
        {
            int rand = Random.Range(0, Stamp.Count);
            Ghost temp = Stamp[rand];
            Stamp.RemoveAt(rand);
            if (temp.Alive)
            {
                result.Add(temp);
                if (result.Count >= 3)
                    break;
            }

            if (Stamp.Count == 0)
            {
                break;
            }
            Catch++;
            if (Catch >= 6)
            {
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Living allies in the caster's own BOARD.Column, the caster included. Unlike the enemy row
    /// and column searches, the anchor here is the caster rather than PrimaryTarget.
    /// </summary>
    List<Ghost> SearchColumnFriend(skDt logicskdt, List<Ghost> result)
    {
        List<Ghost> Target = logicskdt.SKCaster.CurrentArea.MEMBER;
        result.Clear();
        List<Ghost> Stamp = new List<Ghost>();
        for (int i = 0; i < Target.Count; i++)
        {
            Stamp.Add(Target[i]);
        }
        Ghost firstone = logicskdt.SKCaster;
        if (firstone == null) return result;
        for (int i = 0; i < Stamp.Count; i++)
        {
            if (Stamp[i] != null && Stamp[i].Alive && firstone.BOARD.Column == Stamp[i].BOARD.Column)
            {
                result.Add(Stamp[i]);
            }
        }
        return result;
    }
    /// <summary>
    /// Only the slots named in the caster's PrimaryTargetID are considered, not the whole opposing
    /// area. Among the living ones the highest Copy.pi wins, and the strict comparison keeps the
    /// earlier-listed slot on a tie. Returns at most one ghost and leaves PrimaryTarget unchanged.
    /// </summary>
    List<Ghost> SearchEnemyHighestDefEnhance(skDt logicskdt, List<Ghost> result)
    {
        Ghost Caster = logicskdt.SKCaster;
        List<Ghost> Target = logicskdt.SKCaster.TargetArea.MEMBER;
        result.Clear();
        Ghost Highest = null;
        for (int i = 0; i < Caster.BOARD.PrimaryTargetID.Length; i++)
        {
            int id = Caster.BOARD.PrimaryTargetID[i] - 1;
            if (Target[id] != null && Target[id].Alive)
            {
                if (Highest == null)
                {
                    Highest = Target[id];
                }
                else if (Target[id].Copy.pi > Highest.Copy.pi)
                {
                    Highest = Target[id];
                }
            }
        }
        if (Highest != null)
        {
            result.Add(Highest);
        }
        return result;
    }
    /// <summary>
    /// Same lowest-fraction rule as SearchFriendLowestHp, applied to the opposing side.
    /// </summary>
    List<Ghost> SearchEnemyLowestHp(skDt logicskdt, List<Ghost> result)
    {
        List<Ghost> Target = logicskdt.SKCaster.TargetArea.MEMBER;
        result.Clear();
        Ghost BestTarget = null;

        for (int i = 0; i < Target.Count; i++)
        {
            Ghost Temp = Target[i];
            if (Temp != null && Temp.Alive)
            {
                if (BestTarget == null)
                {
                    BestTarget = Temp;
                }
                else
                {
                    float TempHP = (float)Temp.Copy.hp / (float)Temp.Base.hp;
                    float BestHP = (float)BestTarget.Copy.hp / (float)BestTarget.Base.hp;

                    if (TempHP < BestHP)
                    {
                        BestTarget = Temp;
                    }
                }
            }

        }
        if (BestTarget != null)
        {
            // Overwriting PrimaryTarget here changes what any later row, column or behind search
            // for the same skDt anchors on.
            logicskdt.PrimaryTarget = BestTarget;
            result.Add(BestTarget);
            return result;
        }

        return result;
    }
    #endregion 
}
