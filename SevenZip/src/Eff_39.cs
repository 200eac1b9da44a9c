/// <summary>
/// Block level lowered (negative BlockLv).
/// </summary>
public class Eff_39 : Eff_13
{
}
