 // Urgency



/* Fc_41
 * 
 * */
public class Fc_41 : Fc
{
  public Fc_41() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      // The heal comes from LogicHeal with the primary target passed in. Unlike Fc_1, this effect
      // is not loaded, uses the Function trigger and gets no Round.
      HEAL heal = HxSingleton<LogicHeal>.Ins.Calculus(LogicSKDT.SKCaster, target, LogicSKDT.PrimaryTarget, GS_EFF);
      Eff_41 eff = new Eff_41();
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Function;
      eff.heal = heal;
      SaveEff(eff);
    }
  }
}
