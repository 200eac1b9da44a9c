/*
 * Five more skill-logic steps that turn the cast in LogicSKDT into effects passed to SaveEff.
 * Fc_5, Fc_6 and Fc_7 walk SecondryTarget as it already stands, while Fc_8 and Fc_9 first call
 * SearchThirdlyTarget and walk ThirdlyTarget. Fc_6 and Fc_7 roll a chance for each target, scaled
 * down by its immunity. Fc_8 keeps only targets whose IsMissing entry is true, and Fc_5 and Fc_9
 * read currentDamage as a whole-number level.
 */
using UnityEngine;

public class Fc_5 : Fc
{

    public Fc_5()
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
            Eff_5 newEff = new Eff_5();
            newEff.from = LogicSKDT.SKCaster;
            newEff.to = target;
            newEff.Trigger = Eff.TRIGGER.Function;
            // The cast to int drops the fraction, so currentDamage 12.7 gives enhance 12.
            newEff.enhance = (int)GS_EFF.currentDamage;
            SaveEff(newEff);
        }

    }
}

public class Fc_6 : Fc
{

    public Fc_6()
    {

    }

    public override void Go()
    {
        OnsetEff();
    }
    public void OnsetEff()
    {
        float chance = GS_EFF.currentDamage;
        for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
        {
            Ghost target = LogicSKDT.SecondryTarget[i];
            // currentDamage is the base chance, divided by immunity plus immunityLevel times
            // initStar: chance 0.5 with immunity 2, immunityLevel 1 and initStar 3 gives 0.5 / 5 =
            // 0.1.
            float debuff = chance / (target.Base.immunity + target.Base.immunityLevel * target.Base.initStar);
            // Random.Range with ints excludes the top value, so ram is 1 to 999. With debuff 0.1
            // the test passes for ram 1 to 99, and any debuff above 0.999 always passes.
            int ram = UnityEngine.Random.Range(1, 1000);
            if (ram < debuff * 1000 && target.Copy.pi > 0)
            {
                Eff_6 newEff = new Eff_6();
                newEff.from = LogicSKDT.SKCaster;
                newEff.to = target;
                newEff.Trigger = Eff.TRIGGER.Function;
                SaveEff(newEff);
            }
        }

    }
}
public class Fc_7 : Fc
{

    public Fc_7()
    {

    }

    public override void Go()
    {
        OnsetEff();
    }
    public void OnsetEff()
    {
        float chance = GS_EFF.currentDamage;
        for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
        {
            Ghost target = LogicSKDT.SecondryTarget[i];
            float debuff = chance / (target.Base.immunity + target.Base.immunityLevel * target.Base.initStar);
            int ram = UnityEngine.Random.Range(1, 1000);
            // Same roll as Fc_6, but it requires Copy.pe rather than Copy.pi to be above zero.
            if (ram < debuff * 1000 && target.Copy.pe > 0)
            {
                Eff_7 newEff = new Eff_7();
                newEff.from = LogicSKDT.SKCaster;
                newEff.to = target;
                newEff.Trigger = Eff.TRIGGER.Function;
                SaveEff(newEff);
            }
        }
    }
}

public class Fc_8 : Fc
{

    public Fc_8()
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
            // IsMissing is read at the same index as ThirdlyTarget, so it needs at least as many
            // entries.
            if (LogicSKDT.IsMissing[i])
            {   //檢察閃躲
                Ghost target = LogicSKDT.ThirdlyTarget[i];
                Eff_8 newEff = new Eff_8();
                newEff.Load(GS_EFF);
                newEff.from = LogicSKDT.SKCaster;
                newEff.to = target;
                newEff.Trigger = Eff.TRIGGER.Debuff;
                newEff.Round = Round;
                SaveEff(newEff);
            }
        }
    }
}

public class Fc_9 : Fc
{

    public Fc_9()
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
            Eff_9 newEff = new Eff_9();
            newEff.Load(GS_EFF);
            newEff.from = LogicSKDT.SKCaster;
            newEff.to = target;
            newEff.Trigger = Eff.TRIGGER.Buff;
            newEff.WreckLv = (int)GS_EFF.currentDamage;
            newEff.Round = GS_EFF.fc_duration;
            SaveEff(newEff);
        }

    }
}
