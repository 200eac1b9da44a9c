 // Take Damage



/* Fc_0 受伤
 * 造成伤害
 * 没有有效目标就开始下个Function
 * 状态：有目标，是的     ExpectEffect存储Eff_0 传出
 * 
 * 单独检查物理伤害(Eff_0)
 * 范围AOE(Eff)
 * */
public class Fc_0 : Fc
{
  public Fc_0() { }
  public override void Go()
  {
    OnsetEff();
  }

  /* Onset 开始执行
  */
  public void OnsetEff()
  {
    // Empties ExpectEffect first, so it holds only the damage from this pass.
    Reset();
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];

      // A null entry in the target list is skipped and adds no effect.
      if (target != null)
      {
        DAMAGE damage = HxSingleton<LogicHedge>.Ins.NormalAttack(LogicSKDT.SKCaster, target);
        Eff_0 eff = new Eff_0();

        eff.from = LogicSKDT.SKCaster;
        eff.to = target;
        // The sound is cleared on each hit made by this step.
        damage.ExplowSound = null;
        eff.Trigger = Eff.TRIGGER.Function;
        eff.damage = damage;
        SaveEff(eff); //临时存储
      }
    }
  }
}
