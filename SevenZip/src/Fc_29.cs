 // 特殊攻击5-》完全克制一个目标



/* Fc_29 完全克制一个目标
 * 次数级
 * 完全克制一个目标
 * */
public class Fc_29 : Fc
{
  /// <summary>
  /// Has no Go of its own, so it runs the empty base step.
  /// </summary>
  public Fc_29() { }
}
