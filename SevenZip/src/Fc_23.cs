 // 放逐




/*Fc_23 
 * 放逐Ostracize
 */
public class Fc_23 : Fc
{
  public Fc_23() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    // Saves one Eff_23 per secondary target, with only the source, target and trigger set.
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      Eff_23 eff = new Eff_23();
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Function;
      SaveEff(eff);
    }
  }
}
