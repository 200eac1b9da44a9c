/*
 * Puts an Eff_102 on the caster for 20 rounds through InsertEff, straight onto the caster rather
 * than into ExpectEffect.
 */
using UnityEngine;
 // 魔术外衣





public class Fc_102 : Fc
{
  public Fc_102() { }
  public override void Go()
  {
    Debug.Log(" 魔术外衣 ,启动");
    OnsetEff();
  }
  public void OnsetEff()
  {
    Eff_102 eff = new Eff_102();
    eff.Load(GS_EFF);
    eff.from = LogicSKDT.SKCaster;
    eff.to = LogicSKDT.SKCaster;
    eff.Trigger = Eff.TRIGGER.Function;
    eff.Round = 20;
    LogicSKDT.SKCaster.InsertEff(eff);
  }
}
