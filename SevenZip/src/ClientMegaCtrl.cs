/// <summary>
/// Row of the mega evolution table, keyed by string in ClientMegaData.dic.
/// </summary>
public class ClientMegaCtrl
{
    /// <summary>
    /// 满足条件的领主卡 或 卡片碎片
    /// </summary>
    public string blackCardId;
    /// <summary>
    /// 满足条件的收集卡片id
    /// </summary>
    public string[] cardIds;
    /// <summary>
    /// 最多消耗金币
    /// </summary>
    public int maxGold;
}
