/*
 * Five skill-logic steps, each started by Go. Each reads the cast state shared in LogicSKDT
 * (caster, target lists, miss flags, round growth) and its own GS_EFF settings, and hands the
 * effects it builds to SaveEff. Fc_45 and Fc_49 first work out a heal or damage and keep it on the
 * effect. Fc_46 must fill ThirdlyTarget with SearchThirdlyTarget before it loops. Fc_47 and Fc_49
 * use SecondryTarget as it already stands, and Fc_48 only writes LogicSKDT.RoundGrowth.
 */
using UnityEngine;

public class Fc_45 : Fc
{
    /// <summary>
    /// CheckHeal sets this and OnsetEff reads it, so Go must call them in that order; null means no
    /// effect this cast.
    /// </summary>
    HEAL heal = null;

    public Fc_45()
    {

    }

    public override void Go()
    {
        CheckHeal();
        OnsetEff();
    }
    public void CheckHeal()
    {
        if (LogicSKDT.PrimaryTarget == null)
            Debug.Log("Fc_45,没有目标");
        else if (LogicSKDT.PrimaryTarget.Copy.pi > 0)
        {
            // A heal is worked out only for a primary target with Copy.pi above zero; when pi is
            // zero or less, heal is set to null so OnsetEff makes nothing.
            heal = HxSingleton<LogicHeal>.Ins.Calculus(
            LogicSKDT.SKCaster, LogicSKDT.SKCaster, LogicSKDT.PrimaryTarget, GS_EFF);
        }
        else heal = null;
    }

    public void OnsetEff()
    {
        if (heal == null) return;
        Eff_45 newEff = new Eff_45();
        newEff.from = LogicSKDT.SKCaster;
        newEff.to = LogicSKDT.SKCaster;
        newEff.heal = heal;
        SaveEff(newEff);
    }
}

public class Fc_46 : Fc
{

    public Fc_46()
    {

    }

    public override void Go()
    {
        SearchThirdlyTarget();
        OnsetEff();
    }

    public void OnsetEff()
    {
        for (int i = 0; i < LogicSKDT.ThirdlyTarget.Count; i++)
        {
            Ghost target = LogicSKDT.ThirdlyTarget[i];
            Eff_46 newEff = new Eff_46();
            newEff.Load(GS_EFF);
            newEff.from = LogicSKDT.SKCaster;
            newEff.to = target;
            newEff.Trigger = Eff.TRIGGER.TakeDamage;
            SaveEff(newEff);
        }
    }
}

public class Fc_47 : Fc
{

    public Fc_47()
    {

    }

    public override void Go()
    {
        OnsetEff();
    }

    public void OnsetEff()
    {
        for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
        {
            Ghost target = LogicSKDT.SecondryTarget[i];
            Eff_47 newEff = new Eff_47();
            newEff.Load(GS_EFF);
            newEff.from = LogicSKDT.SKCaster;
            newEff.to = target;
            newEff.Trigger = Eff.TRIGGER.Buff;
            newEff.EffFrom = LogicSKDT.SKCaster;
            newEff.Load(GS_EFF);
            SaveEff(newEff);
        }
    }
}

public class Fc_48 : Fc
{

    public Fc_48()
    {

    }

    public override void Go()
    {
        CheckRoundGrowth();
    }

    public void CheckRoundGrowth()
    {
        // Grows by 0.1 per round from 0.2: round 3 gives 3 * 0.1 + 0.2 = 0.5.
        LogicSKDT.RoundGrowth = HxSingleMono<RoundManager>.Ins.NowRound * 0.1f + 0.2f;
    }
}

public class Fc_49 : Fc
{

    public Fc_49()
    {

    }

    public override void Go()
    {
        OnsetEff();
    }

    public void OnsetEff()
    {
        for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
        {
            //存取目标
            Ghost target = LogicSKDT.SecondryTarget[i];
            DAMAGE dmg = HxSingleton<LogicHedge>.Ins.SkillAttack(
             LogicSKDT.SKCaster, target, GS_EFF);
            Eff_42 newEff = new Eff_42();
            newEff.from = LogicSKDT.SKCaster;
            newEff.to = target;
            newEff.Trigger = Eff.TRIGGER.Function;
            //取消音效，统一由Eff_42播放
            dmg.ExplowSound = null;
            // The configured amount is added on top of the rolled hit: 120 from SkillAttack plus
            // currentDamage 30 gives 150, and both the effect and the tag carry that value.
            dmg.Value += GS_EFF.currentDamage;
            newEff.damage = dmg;

            if (dmg.type != DAMAGE.TYPE.Dodge)
            {
                if (dmg.Value != 0)
                {
                    ETag tag = new ETag();
                    tag.From = LogicSKDT.SKCaster;
                    tag.To = target;
                    tag.type = ETag.TYPE.Damage;
                    tag.Value = dmg.Value;
                    LogicSKDT.SaveTag(tag);
                }
            }
            else
            {
                //闪躲
                LogicSKDT.IsMissing[i] = false;
            }

            SaveEff(newEff);
        }
    }



}
