 // 最大意愿值



/*Fc_33 
 * 敌方物防-，我方意愿+按比例
 */
public class Fc_33 : Fc
{
  public Fc_33() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      // Only targets whose pi is below zero get an Eff_33. The others are passed over.
      if (target.Copy.pi < 0)
      {
        Eff_33 eff = new Eff_33();
        eff.from = LogicSKDT.SKCaster;
        eff.to = target;
        eff.Trigger = Eff.TRIGGER.Function;
        SaveEff(eff);
      }
    }
  }
}
