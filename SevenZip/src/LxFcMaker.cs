/*
 * Builds skill-logic steps (Fc subclasses) from configured skill effects. Assemble picks the
 * subclass by effectType and then lets the new step take its settings through Load. AssembleAttack
 * instead builds a plain Fc_0 attack step with fixed settings set straight on GS_EFF. The class is
 * reached as a singleton through HxSingleton<LxFcMaker>.Ins, which is how LxFrameMaker calls it.
 */
using UnityEngine;

public class LxFcMaker : HxSingleton<LxFcMaker>
{
    public LxFcMaker()
    {

    }

    /// <summary>
    /// Turns one configured effect into its logic step by enum value. An unlisted value returns
    /// null after a log line; LxFrameMaker leaves that null out, the skDt makers add it as it is.
    /// </summary>
    public Fc Assemble(GameSkillEffectCtrl gs_eff)
    {
        Fc newFc = null;
        // Each case maps an enum value to the Fc subclass of the same name and does nothing else,
        // so a new effect type needs both its class and a case here.
        switch (gs_eff.effectType)
        {
            case SkillEffectType.Fc_0: newFc = new Fc_0(); break;
            case SkillEffectType.Fc_1: newFc = new Fc_1(); break;
            case SkillEffectType.Fc_2: newFc = new Fc_2(); break;
            case SkillEffectType.Fc_3: newFc = new Fc_3(); break;
            case SkillEffectType.Fc_4: newFc = new Fc_4(); break;
            case SkillEffectType.Fc_5: newFc = new Fc_5(); break;
            case SkillEffectType.Fc_6: newFc = new Fc_6(); break;
            case SkillEffectType.Fc_7: newFc = new Fc_7(); break;
            case SkillEffectType.Fc_8: newFc = new Fc_8(); break;
            case SkillEffectType.Fc_9: newFc = new Fc_9(); break;
            case SkillEffectType.Fc_10: newFc = new Fc_10(); break;
            case SkillEffectType.Fc_11: newFc = new Fc_11(); break;
            case SkillEffectType.Fc_12: newFc = new Fc_12(); break;
            case SkillEffectType.Fc_13: newFc = new Fc_13(); break;
            case SkillEffectType.Fc_14: newFc = new Fc_14(); break;
            case SkillEffectType.Fc_15: newFc = new Fc_15(); break;
            case SkillEffectType.Fc_16: newFc = new Fc_16(); break;
            case SkillEffectType.Fc_17: newFc = new Fc_17(); break;
            case SkillEffectType.Fc_18: newFc = new Fc_18(); break;
            case SkillEffectType.Fc_19: newFc = new Fc_19(); break;
            case SkillEffectType.Fc_20: newFc = new Fc_20(); break;
            case SkillEffectType.Fc_21: newFc = new Fc_21(); break;
            case SkillEffectType.Fc_22: newFc = new Fc_22(); break;
            case SkillEffectType.Fc_23: newFc = new Fc_23(); break;
            case SkillEffectType.Fc_24: newFc = new Fc_24(); break;
            case SkillEffectType.Fc_25: newFc = new Fc_25(); break;
            case SkillEffectType.Fc_26: newFc = new Fc_26(); break;
            case SkillEffectType.Fc_27: newFc = new Fc_27(); break;
            case SkillEffectType.Fc_28: newFc = new Fc_28(); break;
            case SkillEffectType.Fc_29: newFc = new Fc_29(); break;
            case SkillEffectType.Fc_30: newFc = new Fc_30(); break;
            case SkillEffectType.Fc_31: newFc = new Fc_31(); break;
            case SkillEffectType.Fc_32: newFc = new Fc_32(); break;
            case SkillEffectType.Fc_33: newFc = new Fc_33(); break;
            case SkillEffectType.Fc_34: newFc = new Fc_34(); break;
            case SkillEffectType.Fc_35: newFc = new Fc_35(); break;
            case SkillEffectType.Fc_36: newFc = new Fc_36(); break;
            case SkillEffectType.Fc_37: newFc = new Fc_37(); break;
            case SkillEffectType.Fc_38: newFc = new Fc_38(); break;
            case SkillEffectType.Fc_39: newFc = new Fc_39(); break;
            case SkillEffectType.Fc_40: newFc = new Fc_40(); break;
            case SkillEffectType.Fc_41: newFc = new Fc_41(); break;
            case SkillEffectType.Fc_42: newFc = new Fc_42(); break;
            case SkillEffectType.Fc_43: newFc = new Fc_43(); break;
            case SkillEffectType.Fc_44: newFc = new Fc_44(); break;
            case SkillEffectType.Fc_45: newFc = new Fc_45(); break;
            case SkillEffectType.Fc_46: newFc = new Fc_46(); break;
            case SkillEffectType.Fc_47: newFc = new Fc_47(); break;
            case SkillEffectType.Fc_48: newFc = new Fc_48(); break;
            case SkillEffectType.Fc_49: newFc = new Fc_49(); break;


            //新增
            case SkillEffectType.Fc_100: newFc = new Fc_100(); break;
            case SkillEffectType.Fc_101: newFc = new Fc_101(); break;
            case SkillEffectType.Fc_102: newFc = new Fc_102(); break;
        }
        // Load runs only on a step that was built, so the config is tied to that step before it is
        // returned; nothing is loaded for a null.
        if (newFc == null)
            Debug.Log(gs_eff.effectType + ",is not Instance");
        else
            newFc.Load(gs_eff);

        return newFc;
    }

    /// <summary>
    /// Unlike Assemble, this skips Load and assigns a newly made GameSkillEffectCtrl to GS_EFF.
    /// Apart from the primary target, duration 1 and currentDamage 1000 set below, every field
    /// keeps what the GameSkillEffectCtrl constructor gives it.
    /// </summary>
    public Fc AssembleAttack()
    {
        Fc_0 newFc = new Fc_0();
        GameSkillEffectCtrl gs_eff = new GameSkillEffectCtrl();
        gs_eff.targetType = SkillEffectTarget.Primary;
        gs_eff.fc_duration = 1;
        // LxFrameMaker.LoadAttackFrame sets the same 1000 in its own inline copy of this step, so
        // changing one does not change the other.
        gs_eff.currentDamage = 1000;
        newFc.GS_EFF = gs_eff;
        return newFc;
    }




}
