 // 不死

/* Fc_32 不死
 * 次数级
 * 获取目标
 *
 * */
public class Fc_32 : Fc
{
  /// <summary>
  /// Has no Go of its own, so it runs the empty base step.
  /// </summary>
  public Fc_32() { }
}
