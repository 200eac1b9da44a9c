using System.Collections.Generic;

    /// <summary>
    /// 招财猫的bean
    /// </summary>
public class LuckyCatBean
{
    /// <summary>
    /// 已卜卦次数
    /// </summary>
    public int beckonCount;
    /// <summary>
    /// 下一次消耗
    /// </summary>
    public int costCount;
    /// <summary>
    /// 卜卦的CD
    /// </summary>
    public int beckonCDTime;
    /// <summary>
    /// 全部的祝福数量
    /// </summary>
    public int blessCount;
    /// <summary>
    /// 收到的祝福编号
    /// </summary>
    public int getBlessCount;
    /// <summary>
    /// 收到祝福回赠次数
    /// </summary>
    public int agreeBlessCount;

    /// <summary>
    /// 祝福根数
    /// </summary>
    public List<CatBless> blessList;

    /// <summary>
    /// Per-blessing details, kept apart from blessList.
    /// </summary>
    public List<BlessInfo> blessInfo;
}
