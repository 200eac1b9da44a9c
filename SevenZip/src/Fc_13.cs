// 格挡升级

/* Fc_13 格挡升级
 * Calculus
 * 
 * */
public class Fc_13 : Fc
{
  public Fc_13() { }
  public override void Go()
  {
    SearchThirdlyTarget();
    OnsetEff(); 
  }
  /* Onset 开始执行
  */
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.ThirdlyTarget.Count; i++)
    {
      Ghost target = LogicSKDT.ThirdlyTarget[i];
      Eff_13 eff = new Eff_13();
      eff.Load(GS_EFF);
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Buff;
      // The block level is truncated currentDamage, so 4.2 gives 4. One buff is saved per freshly
      // searched third target.
      eff.BlockLv = (int)GS_EFF.currentDamage;
      eff.Round = GS_EFF.fc_duration;

      SaveEff(eff);
    }
  }
}
