 // 暴击降低 @



/* Fc_37 暴击降低
 * 获取目标
 * */
public class Fc_37 : Fc
{
  public Fc_37() { }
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
      Eff_37 eff = new Eff_37();
      eff.Load(GS_EFF);
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Debuff;
      // currentDamage 4 gives a CriticlLv of -4. Fractions truncate toward zero, so 3.5 gives -3.
      eff.CriticlLv = (int)(-1 * GS_EFF.currentDamage);
      eff.Round = GS_EFF.fc_duration;
      SaveEff(eff);
    }
  }

}
