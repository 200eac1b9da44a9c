// 攻击偏移传递
/*Fc_27 
 * 
 */
public class Fc_27 : Fc
{
  public Fc_27() { }
  public override void Go()
  {
    OnsetEff(); 
  }
  public void OnsetEff()
  {
    for (int i = 0; i < LogicSKDT.SecondryTarget.Count; i++)
    {
      Ghost target = LogicSKDT.SecondryTarget[i];
      // Only targets whose pe is higher than the caster's are used. The gap moves from the target
      // to the caster.
      if (ChangeDamEnhance(LogicSKDT.SKCaster, target))
      {
        Eff_4 eff1 = new Eff_4();
        eff1.from = LogicSKDT.SKCaster;
        eff1.to = LogicSKDT.SKCaster;
        eff1.Trigger = Eff.TRIGGER.Function;
        // With caster pe 10 and target pe 16, the caster gains 6 here and the target gets -6
        // below. Effects are only saved here, so every target is compared with the caster's
        // unchanged pe.
        eff1.enhance = target.Copy.pe - LogicSKDT.SKCaster.Copy.pe; //自己上升的攻击
        SaveEff(eff1);

        Eff_18 eff2 = new Eff_18();
        eff2.from = LogicSKDT.SKCaster;
        eff2.to = target;
        eff2.Trigger = Eff.TRIGGER.Function;
        eff2.enhance = LogicSKDT.SKCaster.Copy.pe - target.Copy.pe; //被偏移的目标减去差值
        SaveEff(eff2);
      }

    }
  }
  bool ChangeDamEnhance(Ghost current,Ghost target)
  {
    if(current.Copy.pe<target.Copy.pe)
    {
      return true;
    }
    return false;
  }
}
