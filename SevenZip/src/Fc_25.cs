 // 单次伤害上限



/* Fc_25 受到伤害上限
 *
 * */
public class Fc_25 : Fc
{
  public Fc_25() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      Eff_25 eff = new Eff_25();
      eff.Load(GS_EFF);
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      // The effect carries currentDamage as its value and fires on the TakeDamage trigger, once
      // for each secondary target.
      eff.value = GS_EFF.currentDamage;
      eff.Trigger = Eff.TRIGGER.TakeDamage;
      SaveEff(eff);
    }
  }
}
