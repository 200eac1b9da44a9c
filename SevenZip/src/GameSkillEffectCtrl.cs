/*
 * Holds one skill effect's parameters copied from ClientSkillEffectData, plus a damage value
 * precomputed from the level and stage that the owner sets before calling Init.
 */
using System;


public class GameSkillEffectCtrl
{
    public String fcId;
    public SkillEffectType effectType = SkillEffectType.Fc_1;
    public SkillEffectTeam teamType;
    public SkillEffectTarget targetType;
    public int valueType;
    public float coefficient;
    public float fcValue;
    public int lvup;
    public string buffid;
    public int fc_duration;
    public int isDisperse;
    public int IsDispel = 1;
    public int triggerType;

    public float currentDamage;

    public int level;
    //卡牌进阶属性
    public int stage;

    public GameSkillEffectCtrl()
    {
    }

    public void Init(string id)
    {
        ClientSkillEffectCtrl effect = ClientSkillEffectData.Instance.dic[id];
        fcId = id;
        effectType =(SkillEffectType)effect.fcId;
        targetType = (SkillEffectTarget)effect.fcSuit;
        coefficient = effect.coefficient;
        fc_duration = effect.fc_duration;
        IsDispel = effect.isDisperse;
        buffid = effect.buffId;
        // The stage modulus applies only to effect ids listed in skillFcs; all others use 1.
        float modlus = ClientCardAdvanceData.Instance.GetModulus(stage);
        if (!ClientCardAdvanceData.Instance.skillFcs.Contains(effect.fcId))
        {
            modlus = 1;
        }
        // Uses this object's lvup and level: fcValue 20, lvup 5, level 3 and modulus 1.5 give (20
        // + 15) × 1.5 = 52.5.
        currentDamage = (effect.fcValue + lvup * level) * modlus;
    }
}
