 // Force Damage


/* Fc_42 强制伤害
 * Calculus
 * 
 * */
public class Fc_42 : Fc
{
  public Fc_42() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  /* Onset 开始执行
  */
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      DAMAGE damage = HxSingleton<LogicHedge>.Ins.SkillAttack(LogicSKDT.SKCaster, target, GS_EFF);
      Eff_42 eff = new Eff_42();
      eff.from = LogicSKDT.SKCaster;
      eff.to = target;
      eff.Trigger = Eff.TRIGGER.Function;

      damage.ExplowSound = null;
      // SkillAttack's value is multiplied by the skDt's RoundGrowth, so 50 times 2 gives 100.
      damage.Value = LogicSKDT.RoundGrowth*damage.Value;
      eff.damage = damage;

      // A hit with nonzero damage is logged as a Damage tag, which Fc_20 and Fc_24 later read
      // through etag. A dodge instead clears this target's IsMissing flag, so Fc_3 skips it.
      if (damage.type!=DAMAGE.TYPE.Dodge)
      {
        if (damage.Value != 0)
        {
          ETag etag = new ETag();
          etag.From = LogicSKDT.SKCaster;
          etag.To = target;
          etag.type = ETag.TYPE.Damage;
          etag.Value = damage.Value;
          LogicSKDT.SaveTag(etag);
        }

      }
      else
      {
        LogicSKDT.IsMissing[i] = false;
      }
      // The effect is saved for dodged targets too.
      SaveEff(eff);

    }
  }
}
