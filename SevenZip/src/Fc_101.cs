/*
 * May put an Eff_101 on the caster for 20 rounds, but only while the caster's pi is below zero and
 * a percentage roll passes. The effect goes straight onto the caster through InsertEff, not into
 * ExpectEffect.
 */
using UnityEngine;
 // 神秘的守护




public class Fc_101 : Fc
{
  public Fc_101() { }
  public override void Go()
  {
    Debug.Log("神秘守护,启动");
    OnsetEff();
  }
  public void OnsetEff()
  {
    if(LogicSKDT.SKCaster.Copy.pi<0)//物防小于0，
    {
      // Range(0, 100) gives 0 to 99, so a coefficient of 0.3 passes on rolls 0 to 29, a 30%
      // chance.
      int rate = UnityEngine.Random.Range(0, 100);
      if(rate<GS_EFF.coefficient*100f)
      {
        Eff_101 eff = new Eff_101();
        eff.Load(GS_EFF);
        eff.from = LogicSKDT.SKCaster;
        eff.to = LogicSKDT.SKCaster;
        eff.Trigger = Eff.TRIGGER.RoundOver;
        eff.Round = 20;
        LogicSKDT.SKCaster.InsertEff(eff);
      }
    }
  }
}
