using UnityEngine;

/// <summary>
/// Rolls hits. A side's chance against the other is its value over both values; a value is the stat
/// plus its level times the star (as the debuff rolls of Fc_3 reckon it). Dodge, critical and block
/// each come up at most half the time. Enhance levels scale the damage: level n gives (2+n)/2,
/// level -n gives 2/(2+n).
/// </summary>
public class LogicHedge : HxSingleton<LogicHedge>
{
    public DAMAGE NormalAttack(Ghost from, Ghost to)
    {
        return Roll(from, to, 1f);
    }

    /// <summary>
    /// Coefficient times the basic hit (a coefficient of 0 counts as 1), plus the skill's
    /// currentDamage when it lands.
    /// </summary>
    public DAMAGE SkillAttack(Ghost from, Ghost to, GameSkillEffectCtrl gs_eff)
    {
        DAMAGE damage = Roll(from, to, gs_eff.coefficient > 0 ? gs_eff.coefficient : 1f);
        if (damage.type != DAMAGE.TYPE.Dodge)
        {
            damage.Value += gs_eff.currentDamage;
        }
        return damage;
    }

    /// <summary>
    /// Damage that comes back on a ghost; nothing rolls.
    /// </summary>
    public DAMAGE FeedBack(Ghost to, float value)
    {
        DAMAGE damage = new DAMAGE();
        damage.type = DAMAGE.TYPE.FeedBack;
        damage.From = to;
        damage.To = to;
        damage.Value = value;
        return damage;
    }

    DAMAGE Roll(Ghost from, Ghost to, float coefficient)
    {
        Fighter a = from.Copy;
        Fighter d = to.Copy;
        DAMAGE damage = new DAMAGE();
        damage.From = from;
        damage.To = to;
        if (Chance(d.dodge + d.dodgeLevel * d.initStar, a.hit + a.hitLevel * a.initStar))
        {
            damage.type = DAMAGE.TYPE.Dodge;
            damage.Value = 0;
            return damage;
        }
        // Physical hits meet physical defence and resistance, the others magic ones; pt breaks
        // through defence.
        bool physic = a.attackType == eCardAttackType.P;
        float def = Mathf.Max(0, (physic ? d.pd : d.md) - a.pt);
        float resist = Mathf.Max(0, physic ? d.pr : d.mr);
        float value = a.attack * from.AttackPower * coefficient;
        value *= 100f / (100f + def);
        value *= 100f / (100f + resist);
        value *= Stage(a.pe) / Stage(d.pi);
        if (Chance(a.critical + a.criticalLevel * a.initStar, d.tenacity + d.tenacityLevel * d.initStar))
        {
            damage.type = DAMAGE.TYPE.Criticle;
            value *= 1.5f;
        }
        else if (Chance(d.block + d.blockLevel * d.initStar, a.wreck + a.wreckLevel * a.initStar))
        {
            damage.type = DAMAGE.TYPE.Block;
            value *= 0.5f;
        }
        damage.Value = Mathf.Max(1, Mathf.Round(value));
        return damage;
    }

    bool Chance(float self, float other)
    {
        if (self <= 0)
        {
            return false;
        }
        float rate = 0.5f * self / (self + Mathf.Max(0, other));
        return Random.value < rate;
    }

    float Stage(int level)
    {
        return level >= 0 ? (2f + level) / 2f : 2f / (2f - level);
    }
}
