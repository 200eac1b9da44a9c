/// <summary>
/// Critical level lowered (negative CriticlLv).
/// </summary>
public class Eff_37 : Eff_11
{
}
