// 降低伤害上限


/* Fc_18 降低伤害上限
 * 
 * */
public class Fc_18 : Fc
{
  public Fc_18() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      Eff_18 eff = new Eff_18();
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Function;
      // The damage cap is lowered by currentDamage, negated and then truncated, so 4.8 gives -4.
      eff.enhance = (int)(-1F*GS_EFF.currentDamage); 
      eff.Load(GS_EFF);

      SaveEff(eff);
    }
  }
}
