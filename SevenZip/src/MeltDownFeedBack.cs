using System.Collections.Generic;

/// <summary>
/// Drops granted when a melt finishes.
/// </summary>
public class MeltDownFeedBack
{
    /// <summary>
    /// 融化结束掉落列表
    /// </summary>
    public List<DropCtrl> drop;
}
