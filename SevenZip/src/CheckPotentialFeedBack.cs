/// <summary>
/// Extends ServerFeedBackBase with the item count used, gem and gold amounts, and three temporary
/// integers.
/// </summary>
public class CheckPotentialFeedBack :ServerFeedBackBase
{
    /// <summary>
    /// 消耗的培养道具数量
    /// </summary>
    public int potentialItemCount;

    public int gems;
    public int gold;
    public int tempPt;
    public int tempPd;
    public int tempMd;
}
