 // 特殊意愿恢复



/*Fc_31 特殊意愿恢复
 * 
 */
public class Fc_31 : Fc
{
  public Fc_31() { }
  public override void Go()
  {
    // Refreshes ThirdlyTarget, and then one Eff_31 with no values set is saved for each target in
    // it.
    SearchThirdlyTarget();
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.ThirdlyTarget.Count; i++)
    {
      Ghost target = LogicSKDT.ThirdlyTarget[i];
      Eff_31 eff = new Eff_31();
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Function;//OnBornInside
      SaveEff(eff);
    }
  }
}
