/// <summary>
/// Row of the bless table. GetBlessCtrl looks it up by string id.
/// </summary>
public class ClientLuckyBlessCtrl
{
    /// <summary>
    /// 特效Icon
    /// </summary>
    public string effectIcon;
    /// <summary>
    /// 描述
    /// </summary>
    public string desc;
}
