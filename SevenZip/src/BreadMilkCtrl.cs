/// <summary>
/// One deserialized row of milk, bread and master ball prices.
/// </summary>
public class BreadMilkCtrl
{
    public int breadPrice;
    public int masterballPrice;
    public int milkPrice;
}
