 // 免控@



/* Fc_36 降低免控
 * 获取目标
 * */
public class Fc_36 : Fc
{
  public Fc_36() { }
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
      Eff_36 eff = new Eff_36();
      eff.Load(GS_EFF);
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Debuff;
      // currentDamage 2 gives a TenacityLv of -2. Fractions truncate toward zero, so 1.9 gives -1.
      eff.TenacityLv = (int)(-1 * GS_EFF.currentDamage);
      eff.Round = GS_EFF.fc_duration;
      SaveEff(eff);
    }
  }

}
