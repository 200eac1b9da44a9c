 // 韧性@



/* Fc_35 降韧性
 * 获取目标
 * */
public class Fc_35 : Fc
{
  public Fc_35() { }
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
      Eff_35 eff = new Eff_35();
      eff.Load(GS_EFF);
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Debuff;
      // currentDamage 3 gives a WreckLv of -3. Fractions truncate toward zero, so 2.7 gives -2.
      eff.WreckLv = (int)(-1 * GS_EFF.currentDamage);
      eff.Round = GS_EFF.fc_duration;
      SaveEff(eff);
    }
  }

}
