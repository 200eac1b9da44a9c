 // 命中降低 @


/* Fc_40 命中降低
 * 获取目标
 * */
public class Fc_40 : Fc
{
  public Fc_40() { }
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
      Eff_40 eff = new Eff_40();
      eff.Load(GS_EFF);
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Debuff;
      // currentDamage 3 gives a HitLv of -3. Fractions truncate toward zero, so 3.8 gives -3.
      eff.HitLv = (int)(-1 * GS_EFF.currentDamage);
      eff.Round = GS_EFF.fc_duration;
      SaveEff(eff);
    }
  }

}
