/*
 * For each secondary target, builds a loaded Eff_1 buff whose heal LogicHeal computes from the
 * caster, the target, the primary target and the settings, then saves it. The heal lasts
 * fc_duration rounds. ExpectEffect is not cleared first, so effects from earlier passes stay in
 * it.
 */
using UnityEngine;
 // Heal



/* Fc_1 恢复
 * 获取目标
 *
 * */
public class Fc_1 : Fc
{
  public Fc_1() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  /* Onset 开始执行
  */
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      Eff_1 eff = new Eff_1();
      eff.Load(GS_EFF);
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Buff;

      HEAL heal = HxSingleton<LogicHeal>.Ins.Calculus(LogicSKDT.SKCaster, target, LogicSKDT.PrimaryTarget, GS_EFF);
      eff.heal = heal;
      eff.Round = GS_EFF.fc_duration;
      SaveEff(eff);
    }
  }
}
