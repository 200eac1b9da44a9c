/*
 * Holds a list of bless strings with gold and gem integers.
 */
using System.Collections.Generic;

/// <summary>
/// 卜卦的一个实体
/// </summary>
public class ServerCatBeckonCtrl
{
    public List<string> blessList;
    public int gold;
    public int gem;
}
