/*
 * Gives the caster an Eff_44 enhancement for fc_duration rounds. Its size is currentDamage capped
 * by the primary target's pi. CheckMax computes the amount into DamEnhance, and OnsetEff saves an
 * effect only when that amount is positive.
 */
using UnityEngine;
 // 抵消指定属性的级数变化



/* Fc_44
 * 抵消指定属性的级数变化
 * */
public class Fc_44 : Fc
{
  public Fc_44() { }
  int DamEnhance;
  public override void Go()
  {
    CheckMax();
    OnsetEff(); 
  }
  public void CheckMax()
  {
    
    // With no primary target, DamEnhance keeps its earlier value, which is 0 on a new instance.
    if(LogicSKDT.PrimaryTarget==null)
    {
      Debug.Log("Fc_44,没有目标");
    }
    else
    {
      DamEnhance = 0;
      if(LogicSKDT.PrimaryTarget.Copy.pi>0)
      {
        // currentDamage 5 with pi 3 gives 3, and currentDamage 2 with pi 8 gives 2.
        DamEnhance =(int)Mathf.Min(GS_EFF.currentDamage,LogicSKDT.PrimaryTarget.Copy.pi);
      }
      else
      {
        DamEnhance = 0;
      }
    }
  }
  public void OnsetEff()
  {
    if (DamEnhance > 0)
    {
      Eff_44 eff = new Eff_44();
      eff.from = LogicSKDT.SKCaster;
      eff.to = LogicSKDT.SKCaster;
      eff.enhance = DamEnhance;
      eff.Round = GS_EFF.fc_duration;
      SaveEff(eff);
    }
  }
}
