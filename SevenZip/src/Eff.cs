using UnityEngine;

/// <summary>
/// One effect a skill step puts on a Ghost (to), made by from. Function acts once; Buff and Debuff
/// last Round rounds (a damage or heal repeats at each round over); TakeDamage answers each hit the
/// holder takes; RoundOver acts at each round over. Round 0 means no count: such an effect lasts
/// only when it answers hits or round overs, and then for the whole fight.
/// </summary>
public class Eff
{
    public enum TRIGGER
    {
        Function,
        Buff,
        Debuff,
        TakeDamage,
        RoundOver,
    }

    public Ghost from;
    public Ghost to;
    public TRIGGER Trigger = TRIGGER.Function;
    public int Round;
    public GameSkillEffectCtrl GS_EFF;
    public DAMAGE damage;
    public HEAL heal;
    private bool Forever;
    private Effx Show;

    public void Load(GameSkillEffectCtrl gs_eff)
    {
        GS_EFF = gs_eff;
        Round = gs_eff.fc_duration;
    }

    /// <summary>
    /// True when the holder keeps this effect after Onset.
    /// </summary>
    public bool Lasting
    {
        get { return !Forever || Trigger == TRIGGER.TakeDamage || Trigger == TRIGGER.RoundOver; }
    }

    public void Onset()
    {
        Forever = Round <= 0;
        Act();
        ShowOn();
    }

    /// <summary>
    /// Takes the effect off: its look goes, and Over undoes what it changed.
    /// </summary>
    public void End()
    {
        if (Show != null)
        {
            Show.Delete();
            Show = null;
        }
        Over();
    }

    /// <summary>
    /// Counts one round down and acts again; false once the count has run out.
    /// </summary>
    public bool RoundOver()
    {
        if (!Forever)
        {
            Round--;
            if (Round <= 0)
            {
                return false;
            }
        }
        Tick();
        return true;
    }

    /// <summary>
    /// What the effect does when put on: by default its damage and its heal.
    /// </summary>
    public virtual void Act()
    {
        if (damage != null)
        {
            Hit(to);
        }
        if (heal != null)
        {
            to.TakeHeal(heal);
        }
    }

    /// <summary>
    /// Each round over while it lasts: a Buff or Debuff with damage or heal acts again.
    /// </summary>
    public virtual void Tick()
    {
        if ((Trigger == TRIGGER.Buff || Trigger == TRIGGER.Debuff) && (damage != null || heal != null))
        {
            Act();
        }
    }

    /// <summary>
    /// Undoes what Act changed, when the effect is taken off.
    /// </summary>
    public virtual void Over()
    {
    }

    /// <summary>
    /// Sees each hit the holder takes, before it lands.
    /// </summary>
    public virtual void TakeDamage(DAMAGE hit)
    {
    }

    /// <summary>
    /// The effect's look (the gem named by the settings' buffid) on the holder's shell; one that
    /// does not last plays once and goes.
    /// </summary>
    void ShowOn()
    {
        if (Show != null || GS_EFF == null || string.IsNullOrEmpty(GS_EFF.buffid) || to.SHELL == null)
        {
            return;
        }
        GameObject prefab = HxSingleton<GemManager>.Ins.Load(GS_EFF.buffid);
        if (prefab == null)
        {
            return;
        }
        Show = (Object.Instantiate(prefab) as GameObject).GetComponent<Effx>();
        Show.CurrentEff = this;
        Show.ActionOn(to.SHELL);
        Show.Explow();
        if (!Lasting)
        {
            Show.Delete();
            Show = null;
        }
    }

    /// <summary>
    /// Deals a copy of the damage, so what a hit changes does not carry over to the next round.
    /// </summary>
    protected void Hit(Ghost target)
    {
        DAMAGE hit = new DAMAGE();
        hit.type = damage.type;
        hit.From = damage.From;
        hit.To = target;
        hit.Value = damage.Value;
        hit.ExplowSound = damage.ExplowSound;
        target.TakeDamage(hit);
    }
}
