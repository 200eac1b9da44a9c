/// <summary>
/// 等级领这块段
/// </summary>
public class ClientPetCaptrueFieldCtrl
{
    /// <summary>
    /// 领域等级
    /// </summary>
    public int level;
    /// <summary>
    /// Rows are held as a list in table order and are not keyed by level.
    /// </summary>
    public int time;
    public string name;
    public string flag;
}
