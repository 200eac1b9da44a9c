using UnityEngine;

/// <summary>
/// Team kinds. Values start at 0 with PVE, though the list above numbers them from 1.
/// </summary>
public class PetMaker : HxSingleton<PetMaker>
{
    /// <summary>
    /// 当前队伍类型
    /// 1.关卡
    /// 2.试炼
    /// 3.PVP
    /// 4.打黄金十字军
    /// 5 大乱斗假人
    /// </summary>
    public enum TYPE
    {
        PVE = 0,
        TOWER,
        PVP,
        PVB,
        SIMU,
    }
}
