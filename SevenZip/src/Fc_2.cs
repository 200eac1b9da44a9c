 // 持续伤害



/* Fc_2 持续伤害
 * Calculus
 * 
 * */
public class Fc_2 : Fc
{
  public Fc_2() { }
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
      Eff_2 eff = new Eff_2();
      eff.Load(GS_EFF);
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Debuff;
      DAMAGE damage = HxSingleton<LogicHedge>.Ins.SkillAttack(LogicSKDT.SKCaster, target, GS_EFF);
      // The type is forced to Dot, whatever SkillAttack returned.
      damage.type = DAMAGE.TYPE.Dot;
      eff.damage = damage;
      // Round comes from the Fc field, which Load sets from fc_duration. It is 1 if Load never
      // ran.
      eff.Round = Round;
      SaveEff(eff);
    }
  }
}
