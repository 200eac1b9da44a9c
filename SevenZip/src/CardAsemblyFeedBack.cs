/// <summary>
/// Extends ServerFeedBackBase with a single DropCtrl and the remaining chip count.
/// </summary>
public class CardAsemblyFeedBack:ServerFeedBackBase
{
    public DropCtrl drop;
    public int leftChipCount;
}
