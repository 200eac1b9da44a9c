/// <summary>
/// Damage over time on a target that was hit (Fc_24).
/// </summary>
public class Eff_24 : Eff
{
}
