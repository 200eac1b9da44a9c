// 韧性升级

/* Fc_10 韧性升级
 * Calculus
 * 
 * */
public class Fc_10 : Fc
{
  public Fc_10() { }
  public override void Go()
  {
    // Refreshes ThirdlyTarget before the loop reads it.
    SearchThirdlyTarget();
    OnsetEff(); 
  }
  /* Onset 开始执行
  */
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.ThirdlyTarget.Count; i++)
    {
      Ghost target = LogicSKDT.ThirdlyTarget[i];
      Eff_10 eff = new Eff_10();
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Function;
      // The level is currentDamage truncated, so 2.9 gives 2. Unlike Fc_11 to Fc_14, this effect
      // is not loaded and uses the Function trigger.
      eff.tenacityLv = (int)GS_EFF.currentDamage;
      eff.Round = GS_EFF.fc_duration;

      SaveEff(eff);
    }
  }
}
