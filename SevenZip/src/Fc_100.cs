 // 添加一个副目标



/* Fc_100 添加一个副目标
 * 
 * */
public class Fc_100 : Fc
{
  public Fc_100() { }
  public override void Go()
  {
    // 是否有主目标
    if(HxSingleton<BattleRadar>.Ins.FindPrimary(LogicSKDT))
    {
      LogicSKDT.SecondryTarget = HxSingleton<BattleRadar>.Ins.FindSecondary(LogicSKDT, TargetType);
      ResetIsMissing();
    }
  }

  void ResetIsMissing()
  {
    // One true flag per secondary target keeps IsMissing aligned by index with SecondryTarget.
    // Fc_42 clears flags on dodges, and Fc_3 reads them.
    LogicSKDT.IsMissing.Clear();
    for(int i=0;i<LogicSKDT.SecondryTarget.Count;i++)
    {
      LogicSKDT.IsMissing.Add(true);
    }
  }
}
