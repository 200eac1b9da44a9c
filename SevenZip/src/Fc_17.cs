 // 攻击随机目标



/*
 * Fc_17 蛛同生形态- 攻击随机目标
 */
public class Fc_17 : Fc
{
  public Fc_17() { }
  /// <summary>
  /// Does nothing and queues no effect.
  /// </summary>
  public override void Go()
  {
    
  }


}
