/*
 * Base class for one skill step: it turns a shared skill context and effect settings into a list
 * of pending effects. Load copies the settings from a GameSkillEffectCtrl, and LogicSKDT must be
 * set before Go runs. Subclasses override Go to read targets from LogicSKDT, build Eff objects and
 * add them to ExpectEffect through SaveEff. Reset empties that list.
 */
using System.Collections.Generic;
// Typical skill function series


public class Fc
{
  public skDt LogicSKDT;//函数流程      Function flow  
  public Ghost GHOST;         //数据体        data
  public GameSkillEffectCtrl GS_EFF;//原始数据   OriginData
  public SkillEffectTarget TargetType; //TRIGGER target
  /// <summary>
  /// Stays 1 until Load copies fc_duration into it, so a subclass that reads Round gets 1 if Load
  /// never ran.
  /// </summary>
  public int Round = 1;//Default
  public float FcValue;//级别
  public float Coefficient;//系数

  public List<Eff> ExpectEffect = new List<Eff>();//效果实体

  public Fc() { }

  public void Load(GameSkillEffectCtrl gs_eff)
  {
    GS_EFF = gs_eff;
    TargetType = gs_eff.targetType;
    Round = gs_eff.fc_duration;
    FcValue = gs_eff.currentDamage;
    Coefficient = gs_eff.coefficient;
  }
  public virtual void Go()
  {
    
  }

  public virtual void RoundGrowth()
  {
    
  }
  // 存储Eff
  public void SaveEff(Eff eff)
  {
    ExpectEffect.Add(eff);
  }
  // 查找第三目标
  public void SearchThirdlyTarget()
  {
    // Overwrites the shared ThirdlyTarget list. Every subclass here that loops over ThirdlyTarget
    // calls this first in Go.
    LogicSKDT.ThirdlyTarget = HxSingleton<BattleRadar>.Ins.FindSecondary(LogicSKDT, TargetType);
  }

  public void Reset()
  {
    ExpectEffect.Clear();
  }


}
