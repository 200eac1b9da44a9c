 // 闪避升级



/* Fc_12 闪避升级
 * Calculus
 * 
 * */
public class Fc_12 : Fc
{
  public Fc_12() { }
  public override void Go()
  {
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
      Eff_12 eff = new Eff_12();
      eff.Load(GS_EFF);
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Buff;
      // The dodge level is truncated currentDamage, so 1.8 gives 1. It is applied as a buff for
      // fc_duration rounds to every third target.
      eff.DodgeLv = (int)GS_EFF.currentDamage;
      eff.Round = GS_EFF.fc_duration;

      SaveEff(eff);
    }
  }
}
