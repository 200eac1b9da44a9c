 // 攻击升级



/* Fc_4
 * 
 * */
public class Fc_4 : Fc
{
  public Fc_4() { }
  public override void Go()
  {
    SearchThirdlyTarget();
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.ThirdlyTarget.Count; i++)
    {
      Ghost target = LogicSKDT.ThirdlyTarget[i];
      Eff_4 eff = new Eff_4();

      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Function;
      // Truncated currentDamage, so 5.5 gives 5. This effect is not loaded and gets no Round here.
      eff.enhance = (int)GS_EFF.currentDamage;

      SaveEff(eff);
    }
  }
}
