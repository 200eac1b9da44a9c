/*
 * Makes the caster its own primary target, saves an Eff_15 on it, builds a special attack and sets
 * Break on the shared skDt. MakeAttack loads a fresh skDt for the caster and reshapes its function
 * list. It then finds a skill object by name, parents it under the caster's SHELL and links skDt
 * and sk to each other.
 */
using UnityEngine;
 // 特殊攻击2 -》点对镜像



/* Fc_15 Fc_15 点对镜像
 * 
 * */
public class Fc_15 : Fc
{
  public Fc_15() { }
  public override void Go()
  {
    LogicSKDT.PrimaryTarget = LogicSKDT.SKCaster;
    OnsetEff(); 
  }
  /* Onset 开始执行
  */
  public void OnsetEff()
  {
    Eff_15 eff = new Eff_15();
    eff.Load(GS_EFF);
    eff.from = LogicSKDT.SKCaster;
    eff.to = LogicSKDT.PrimaryTarget;
    eff.Trigger = Eff.TRIGGER.Buff;
    MakeAttack();
    SaveEff(eff);
    LogicSKDT.Break = true;
  }
  void MakeAttack()
  {
    LogicSKDT.SKCaster.ABILITY.SxAttack = HxSingleton<skDtMaker>.Ins.LoadSkillDt(LogicSKDT.SKCaster, LogicSKDT.SC);
    ReBuildSKDT(LogicSKDT.SKCaster.ABILITY.SxAttack);
    GameObject obj = HxSingleton<SkillSystem>.Ins.SearchSxAbility("测试特殊近战");
    obj.transform.parent = LogicSKDT.SKCaster.SHELL.transform;
    obj.transform.localPosition = Vector3.zero;
    sk SK = obj.GetComponent<sk>();
    LogicSKDT.SKCaster.ABILITY.SxAttack.Online(SK);
    SK.Online(LogicSKDT.SKCaster.ABILITY.SxAttack);
  }

  // 攻击技能
  void ReBuildSKDT(skDt dt)
  {
    // Removing index 0 and then inserting at index 1 needs at least two functions at the start.
    // With fewer, Insert throws.
    dt.FC.RemoveAt(0);
    Fc_0 new_fc = new Fc_0();
    dt.FC.Insert(1, new_fc);
  }
}
