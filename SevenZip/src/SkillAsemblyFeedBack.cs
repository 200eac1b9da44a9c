/// <summary>
/// Extends ServerFeedBackBase with one DropCtrl and the remaining chip count.
/// </summary>
public class SkillAsemblyFeedBack:ServerFeedBackBase
{
    public DropCtrl drop;
    public int leftChipCount;
}
