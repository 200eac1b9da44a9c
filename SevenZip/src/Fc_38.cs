 // 闪避降低 @



/* Fc_38 闪避降低
 * 获取目标
 * */
public class Fc_38 : Fc
{
  public Fc_38() { }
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
      Eff_38 eff = new Eff_38();
      eff.Load(GS_EFF);
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Debuff;
      // currentDamage 5 gives a DodgeLv of -5. Fractions truncate toward zero, so 5.9 gives -5.
      eff.DodgeLv = (int)(-1 * GS_EFF.currentDamage);
      eff.Round = GS_EFF.fc_duration;
      SaveEff(eff);
    }
  }

}
