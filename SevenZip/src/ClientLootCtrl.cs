/// <summary>
/// One deserialized loot row pairing a drop id with gold, exp and brandCost.
/// </summary>
public class ClientLootCtrl
{
    public string dropId;
    public int gold;
    public int exp;
    public int brandCost;
}
