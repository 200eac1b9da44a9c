/// <summary>
/// Hit level lowered (negative HitLv).
/// </summary>
public class Eff_40 : Eff_14
{
}
