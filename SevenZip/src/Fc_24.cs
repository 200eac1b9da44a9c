/*
 * Turns hits already logged in the shared skDt into damage-over-time debuffs. For each tag, a
 * percentage roll against currentDamage decides. Damage tags that pass get an Eff_24 worth the
 * tag's value times Coefficient, lasting fc_duration rounds.
 */
using UnityEngine;
 // 被击中敌方单位持续伤害





/*Fc_24
 * 
 */
public class Fc_24 : Fc
{
  float TotalDamage;
  public Fc_24() { }
  public override void Go()
  {
    SUMDamage();
    OnsetEff(); 
  }
  bool IsSuccess()
  {
    int rate = UnityEngine.Random.Range(0, 100);
    // Range(0, 100) yields 0 to 99, so currentDamage 30 succeeds on 30 of the 100 values.
    if(rate<GS_EFF.currentDamage)
    {
      return true;
    }
    return false;
  }
  public void SUMDamage()
  {
    for (int i = 0; i < LogicSKDT.etag.Count; i++)
    {
      TotalDamage += LogicSKDT.etag[i].Value;
    }
  }
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.etag.Count; i++)
    {
      ETag eT =LogicSKDT.etag[i];
      Ghost target = eT.To;
      // The chance is rolled before the type check, so a roll is used up even for tags that are
      // not Damage.
      if(IsSuccess()&&eT.type==ETag.TYPE.Damage)
      {
        Eff_24 eff = new Eff_24();
        eff.Load(GS_EFF);
        eff.from = LogicSKDT.SKCaster;
        eff.to = target;
        eff.Trigger = Eff.TRIGGER.Debuff;
        DAMAGE damage = new DAMAGE();
        damage.From = LogicSKDT.SKCaster;
        damage.To = target;
        damage.type = DAMAGE.TYPE.Normal;
        // A 120-point hit with Coefficient 0.25 gives 30, and the cast truncates any fraction.
        damage.Value = (int)(eT.Value * Coefficient);
        eff.damage = damage;
        eff.Round = GS_EFF.fc_duration;
        SaveEff(eff);
      }
      
    }
  }
}
