using UnityEngine;

/// <summary>
/// Reply to a crystal compose request: a success flag plus gold and gem amounts.
/// </summary>
public class ComposeCrystalFeedBack {
    /// <summary>
    /// 金币
    /// </summary>
    public int gold;
    /// <summary>
    /// 是否成功
    /// </summary>
    public bool success;
    /// <summary>
    /// 钻石
    /// </summary>
    public int gem;
}
