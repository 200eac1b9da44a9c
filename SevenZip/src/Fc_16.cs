// 伤害比例回血


/*
 * Eff_16 伤害比例回血
*/
public class Fc_16 : Fc
{
  float TotalDamage;
  public Fc_16() { }
  public override void Go()
  {
    SUMDamage();
    OnsetEff(); 
  }
  public void SUMDamage()
  {
    // An empty tag list only logs. The total stays 0.
    if(LogicSKDT.etag.Count==0)
    {
      UnityEngine.Debug.Log("没有造成伤害");
    }
    TotalDamage = 0f;
    for (int i = 0; i < LogicSKDT.etag.Count; i++)
    {
      TotalDamage += LogicSKDT.etag[i].Value;
    }
  }
  // Onset 开始执行
  public void OnsetEff()
  {
    // One heal for all tags, worth the full total. For a total of 100, currentDamage 20 and
    // Coefficient 0.5, the heal is 60.
    if (LogicSKDT.etag.Count > 0)
    {
      Eff_16 eff = new Eff_16();
      eff.from = LogicSKDT.SKCaster;
      eff.to = LogicSKDT.SKCaster;
      eff.Trigger = Eff.TRIGGER.Function;
      HEAL heal = new HEAL();
      heal.type = HEAL.TYPE.Draw;
      heal.Value = (TotalDamage + GS_EFF.currentDamage) * Coefficient;
      eff.heal = heal;
      eff.Round = GS_EFF.fc_duration;

      SaveEff(eff);
    }
  }
}
