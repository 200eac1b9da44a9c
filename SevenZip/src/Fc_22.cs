 // 触发机率增加


/* Fc_22 触发机率增加
 * 获取目标
 *CalculusDamage
 **/
public class Fc_22 : Fc
{
  public Fc_22() { }

  public override void Go()
  {
    CalculusTrigger();
  }
  public void CalculusTrigger()
  {
    // The upper bound of the integer Range is excluded, so the count is 2, 3 or 4.
    LogicSKDT.TriggerCount = UnityEngine.Random.Range(2, 5);
  }
}
