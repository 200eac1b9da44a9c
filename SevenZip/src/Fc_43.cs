/*
 * For each secondary target, computes skill damage through LogicHedge. It saves an Eff_43 debuff
 * carrying both that damage and a Normal heal of the same value, lasting fc_duration rounds.
 */
using UnityEngine;
 // 当受到攻击伤害回血回危


/* Fc_43 当受到攻击伤害回血
 * 次数级
 */
public class Fc_43 : Fc
{
  public Fc_43() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      Eff_43 eff = new Eff_43();
      eff.Load(GS_EFF);
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Debuff;
      eff.Round = GS_EFF.fc_duration;

      DAMAGE damage = new DAMAGE();
      damage.type = DAMAGE.TYPE.Normal;
      // SkillAttack's result replaces the DAMAGE built just above, so the Normal type set there
      // does not carry over.
      damage = HxSingleton<LogicHedge>.Ins.SkillAttack(LogicSKDT.SKCaster, target, GS_EFF);

      HEAL heal = new HEAL();
      heal.type = HEAL.TYPE.Normal;
      heal.Value = damage.Value;
      eff.damage = damage;
      eff.heal = heal;
      SaveEff(eff);
    }
  }
}
