/// <summary>
/// Holds two integers, gem and gold.
/// </summary>
public class TenBeckonCtrl 
{
    public int gem;
    public int gold;
}
