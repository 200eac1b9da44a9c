 // Awake



/*Fc_30 
 * AWAKE
 */
public class Fc_30 : Fc
{
  public Fc_30() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    // Saves one Eff_30 per secondary target, with only the source, target and trigger set.
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      Eff_30 eff = new Eff_30();
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Function;
      SaveEff(eff);
    }
  }
}
