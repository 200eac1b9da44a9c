/// <summary>
/// Same shape as the card and skill variants: one DropCtrl plus a remaining chip count.
/// </summary>
public class EquipmentAsemblyFeedBack:ServerFeedBackBase
{
    public DropCtrl drop;
    public int leftChipCount;
}
