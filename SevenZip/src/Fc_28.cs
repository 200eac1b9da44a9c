 // 防御偏移传递


 /*Fc_28 
 * 
 */
public class Fc_28 : Fc
{
  public Fc_28() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      // Only targets whose pi is higher than the caster's are used. The gap moves from the target
      // to the caster.
      if (ChangeDefEnhance(LogicSKDT.SKCaster, target))
      {
        Eff_5 eff1 = new Eff_5();
        eff1.from = LogicSKDT.SKCaster;
        eff1.to = LogicSKDT.SKCaster;
        eff1.Trigger = Eff.TRIGGER.Function;
        // With caster pi 5 and target pi 12, the caster gains 7 here and the target gets -7 below.
        // Effects are only saved here, so every target is compared with the caster's unchanged pi.
        eff1.enhance = target.Copy.pi - LogicSKDT.SKCaster.Copy.pi; //自己上升的防御
        SaveEff(eff1);

        Eff_19 eff2 = new Eff_19();
        eff2.from = LogicSKDT.SKCaster;
        eff2.to = target;
        eff2.Trigger = Eff.TRIGGER.Function;
        eff2.enhance = LogicSKDT.SKCaster.Copy.pi - target.Copy.pi; //被偏移的目标减去差值
        SaveEff(eff2);
      }

    }
  }
  bool ChangeDefEnhance(Ghost current, Ghost target)
  {
    if (current.Copy.pi < target.Copy.pi)
    {
      return true;
    }
    return false;
  }
}
