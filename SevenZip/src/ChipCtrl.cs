/// <summary>
/// 碎片的实体
/// </summary>
public class ChipCtrl
{
    /// <summary>
    /// Count and flag belong to this chip id.
    /// </summary>
    public string chipId;

    public int count;
    /// <summary>
    /// 碎片类型
    /// </summary>
    public string flag;
}
