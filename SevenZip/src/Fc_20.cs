// 伤害反馈
/*Fc_20 伤害反馈
 * 获取目标
 *CalculusDamage
 *
 **/
public class Fc_20 : Fc
{
  public float TotalDamage;
  public Fc_20() { }

  public override void Go()
  {
    CalculusDamage();
    OnsetEff(); 
  }
  /// <summary>
  /// Adds up the Value of every tag in the shared skDt, such as the hit tags Fc_42 saves.
  /// </summary>
  public void CalculusDamage()
  {
    TotalDamage = 0f;
    if(LogicSKDT.etag.Count==0)
    {
      UnityEngine.Debug.Log("没有造成伤害");
    }
    for (int i = 0; i < LogicSKDT.etag.Count; i++)
    {
      TotalDamage += LogicSKDT.etag[i].Value;
    }
  }
  public void OnsetEff()
  {
    
    // With no tags, or tags that sum to zero, no effect is saved.
    if (TotalDamage != 0)
    {
      // The feedback is the total scaled by Coefficient: tags of 120 and 80 with Coefficient 0.1
      // give 20, aimed at the caster.
      DAMAGE damage = HxSingleton<LogicHedge>.Ins.FeedBack(LogicSKDT.SKCaster, TotalDamage * Coefficient);
      Eff_42 eff = new Eff_42();
      eff.from = LogicSKDT.SKCaster;
      eff.to = LogicSKDT.SKCaster;
      eff.Trigger = Eff.TRIGGER.Function;
      eff.damage = damage;
      SaveEff(eff);
    }
  }
}
