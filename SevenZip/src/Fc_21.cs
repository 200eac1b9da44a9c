// 眩晕


/*Fc_21 眩晕
 * 眩晕Sympathy
 */
public class Fc_21 : Fc
{
  public Fc_21() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    // Saves one Eff_21 per secondary target with no values set on it.
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      Eff_21 eff = new Eff_21();
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Function;
      SaveEff(eff);
    }
  }
}
