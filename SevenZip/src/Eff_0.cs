/// <summary>
/// Hit of a basic attack (Fc_0).
/// </summary>
public class Eff_0 : Eff
{
}
