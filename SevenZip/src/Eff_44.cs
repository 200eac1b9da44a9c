/// <summary>
/// Damage enhance level raised by as much as the target's defence enhance (Fc_44).
/// </summary>
public class Eff_44 : Eff_4
{
}
