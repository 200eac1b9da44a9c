/// <summary>
/// Dodge level lowered (negative DodgeLv).
/// </summary>
public class Eff_38 : Eff_12
{
}
