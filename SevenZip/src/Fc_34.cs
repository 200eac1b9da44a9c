 // 清除
/* Fc_34 清除
 * 次数级
 * 获取目标
 *
 * */
public class Fc_34 : Fc
{
  /// <summary>
  /// Has no Go of its own, so it runs the empty base step.
  /// </summary>
  public Fc_34() { }
}
