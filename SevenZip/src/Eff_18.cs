/// <summary>
/// Damage enhance level lowered (Fc_18 gives a negative enhance).
/// </summary>
public class Eff_18 : Eff_4
{
}
