// 降低防御上限

/* Fc_19 降低防御上限
 * 
 * */
public class Fc_19 : Fc
{
  public Fc_19() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      Eff_19 eff = new Eff_19();
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Function;
      // The defense cap is lowered by currentDamage, negated and then truncated, so 3.5 gives -3.
      eff.enhance = (int)(-1F*GS_EFF.currentDamage); 
      eff.Load(GS_EFF);

      SaveEff(eff);
    }
  }
}
