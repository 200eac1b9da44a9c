using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One fighting unit. Base is the fighter as it came from the server (Base.hp is the most hp);
/// Copy is the working copy the fight reads and changes. It holds its side, its board, its shell
/// (the Monster that shows it) and the effects put on it.
/// </summary>
public class Ghost
{
    public string Name = string.Empty;
    public string ModName = string.Empty;
    public Fighter Base;
    public Fighter Copy;
    public Monster SHELL;
    public Party PARTY;
    public BattleAnchor BATTLEANCHOR;
    public BattleBoard BOARD;
    public Area CurrentArea;
    public Area TargetArea;
    public GhostAbility ABILITY = new GhostAbility();

    public int MasterLv = 1;
    public float AttackPower = 1f;
    public int Boune_Power;
    public int Boune_Skill;
    public int Boune_Intelligence;

    /// <summary>
    /// Above zero while the ghost cannot take a skill card: a card already waits, or a seal holds it.
    /// </summary>
    public int SkillKey;
    /// <summary>
    /// The hit being taken at the moment, for the effects that answer a hit.
    /// </summary>
    public DAMAGE CurrentDamage;
    /// <summary>
    /// Effects that last: each is counted down at every round over and taken off at zero.
    /// </summary>
    public List<Eff> EFF = new List<Eff>();
    /// <summary>
    /// Loses its next action (stun); Banish also keeps every hit off until then.
    /// </summary>
    public bool Stun;
    public bool Banish;

    public Evn ActionOverCall = new Evn();
    private skDt CardAbility;

    public bool Alive
    {
        get { return Copy != null && Copy.hp > 0; }
    }

    #region 行动
    /// <summary>
    /// A played skill card: the skill waits for AbilityProcess, and no other card can be played on
    /// this ghost until then.
    /// </summary>
    public void AbilityCardReady(skDt dt)
    {
        CardAbility = dt;
        SkillKey++;
    }

    /// <summary>
    /// Ability turn: the waiting card skill, or else a ready auto skill.
    /// </summary>
    public void AbilityProcess()
    {
        skDt dt = CardAbility;
        if (CardAbility != null)
        {
            CardAbility = null;
            SkillKey--;
        }
        if (dt == null)
        {
            dt = SearchAutoAbility();
        }
        if (dt == null || !Alive || !CanAct())
        {
            ActionOver();
            return;
        }
        Launch(dt);
    }

    /// <summary>
    /// Normal turn: a special attack when one was made, a ready auto skill, else the basic attack.
    /// </summary>
    public void SecondaryProgress()
    {
        if (!Alive || !CanAct())
        {
            ActionOver();
            return;
        }
        skDt dt = ABILITY.SxAttack;
        ABILITY.SxAttack = null;
        if (dt == null)
        {
            dt = SearchAutoAbility();
        }
        if (dt == null)
        {
            dt = Copy.attackType == eCardAttackType.P ? ABILITY.CloseAttack : ABILITY.RangeAttack;
        }
        Launch(dt);
    }

    private bool CanAct()
    {
        if (Stun || Banish)
        {
            Stun = false;
            Banish = false;
            return false;
        }
        for (int i = 0; i < EFF.Count; i++)
        {
            if (EFF[i] is Eff_3)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The first auto skill off cooldown whose chance (in percent) comes up; none while keyed.
    /// </summary>
    private skDt SearchAutoAbility()
    {
        if (SkillKey > 0)
        {
            return null;
        }
        for (int i = 0; i < ABILITY.AutoAbility.Count; i++)
        {
            skDt dt = ABILITY.AutoAbility[i];
            if (dt != null && dt.CD <= 0 && Random.Range(0f, 100f) < dt.SC.prob)
            {
                return dt;
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the targets, then runs the skill with its show (found by the skill's name, for a ghost
    /// with a shell); without a show the skill is played out at once. The turn ends when the skill
    /// finishes.
    /// </summary>
    private void Launch(skDt dt)
    {
        dt.SKCaster = this;
        // A step of a type LxFcMaker does not build is null, and does nothing.
        dt.FC.RemoveAll(fc => fc == null);
        if (!HxSingleton<BattleRadar>.Ins.FindPrimary(dt))
        {
            ActionOver();
            return;
        }
        SkillEffectTarget type = dt.FC.Count > 0 ? dt.FC[0].TargetType : SkillEffectTarget.Primary;
        dt.SecondryTarget = HxSingleton<BattleRadar>.Ins.FindSecondary(dt, type);
        dt.IsMissing.Clear();
        for (int i = 0; i < dt.SecondryTarget.Count; i++)
        {
            dt.IsMissing.Add(true);
        }
        if (dt.CurrentSK == null && SHELL != null)
        {
            GameObject show = HxSingleton<SkillSystem>.Ins.SearchSxAbility(dt.SkName);
            if (show != null)
            {
                show.transform.parent = SHELL.transform;
                show.transform.localPosition = Vector3.zero;
                dt.Online(show.GetComponent<sk>());
            }
        }
        if (dt.CurrentSK == null)
        {
            dt.ResetValaue();
            dt.PresentOff();
            for (int i = 0; i < dt.FC.Count; i++)
            {
                dt.FC[i].LogicSKDT = dt;
            }
        }
        dt.WhenOverCall.TempLink(ActionOver);
        if (CurrentArea != null)
        {
            CurrentArea.MemberUseSkill(this, dt);
        }
        dt.Run();
    }

    private void ActionOver()
    {
        if (CurrentArea != null)
        {
            CurrentArea.MemberUseSkillOver(this);
        }
        ActionOverCall.Go();
    }
    #endregion

    #region 效果
    /// <summary>
    /// Puts an effect on: it acts at once, and stays when it lasts (see Eff.Lasting). A magic
    /// shell (Eff_102) keeps other ghosts' debuffs off.
    /// </summary>
    public void InsertEff(Eff eff)
    {
        if (!Alive)
        {
            return;
        }
        if (eff.Trigger == Eff.TRIGGER.Debuff && eff.from != this)
        {
            for (int i = 0; i < EFF.Count; i++)
            {
                if (EFF[i] is Eff_102)
                {
                    return;
                }
            }
        }
        eff.Onset();
        if (eff.Lasting && Alive)
        {
            EFF.Add(eff);
        }
        RefrashShell();
    }

    /// <summary>
    /// Round over: skill cooldowns go down by one, and each lasting effect acts and counts down.
    /// </summary>
    public void RoundOver()
    {
        for (int i = 0; i < ABILITY.TotalAbility.Count; i++)
        {
            if (ABILITY.TotalAbility[i] != null && ABILITY.TotalAbility[i].CD > 0)
            {
                ABILITY.TotalAbility[i].CD--;
            }
        }
        List<Eff> effs = new List<Eff>(EFF);
        for (int i = 0; i < effs.Count && Alive; i++)
        {
            if (!effs[i].RoundOver())
            {
                RemoveEff(effs[i]);
            }
        }
    }

    public void RemoveEff(Eff eff)
    {
        if (EFF.Remove(eff))
        {
            eff.End();
            RefrashShell();
        }
    }

    /// <summary>
    /// The shell's bar shows the enhance levels the effects have changed.
    /// </summary>
    private void RefrashShell()
    {
        if (SHELL != null && SHELL.hpBar != null)
        {
            SHELL.RefrashEnhance();
        }
    }

    /// <summary>
    /// Takes off every lasting effect of one trigger kind (a dispel takes Debuff).
    /// </summary>
    public void RemoveEff(Eff.TRIGGER trigger)
    {
        List<Eff> effs = new List<Eff>(EFF);
        for (int i = 0; i < effs.Count; i++)
        {
            if (effs[i].Trigger == trigger)
            {
                RemoveEff(effs[i]);
            }
        }
    }

    /// <summary>
    /// The lasting effects see the hit first (and may change it); a dodge, or a banished ghost,
    /// takes nothing.
    /// </summary>
    public void TakeDamage(DAMAGE damage)
    {
        if (!Alive)
        {
            return;
        }
        CurrentDamage = damage;
        List<Eff> effs = new List<Eff>(EFF);
        for (int i = 0; i < effs.Count; i++)
        {
            effs[i].TakeDamage(damage);
        }
        if (damage.type != DAMAGE.TYPE.Dodge && !Banish)
        {
            Copy.hp = Mathf.Max(0, Copy.hp - Mathf.RoundToInt(damage.Value));
        }
        if (SHELL != null)
        {
            SHELL.DamagePresentProcess(damage);
        }
        CurrentDamage = null;
        if (!Alive)
        {
            Down();
        }
    }

    /// <summary>
    /// Heals up to the most hp, Base.hp.
    /// </summary>
    public void TakeHeal(HEAL heal)
    {
        if (!Alive)
        {
            return;
        }
        Copy.hp = Mathf.Min(Base.hp, Copy.hp + Mathf.RoundToInt(heal.Value));
        if (SHELL != null)
        {
            SHELL.HealPresentProcess(heal);
        }
    }

    private void Down()
    {
        List<Eff> effs = new List<Eff>(EFF);
        for (int i = 0; i < effs.Count; i++)
        {
            RemoveEff(effs[i]);
        }
        if (CurrentArea != null)
        {
            CurrentArea.MemberDown(this);
        }
    }
    #endregion

    #region 外观
    /// <summary>
    /// The shell shows up on its board.
    /// </summary>
    public void WakeUp()
    {
        SHELL.Online();
    }

    public void Delete()
    {
        if (SHELL != null)
        {
            SHELL.Delete();
        }
    }
    #endregion
}
