/// <summary>
/// Heal drawn from the damage the skill dealt (Fc_16).
/// </summary>
public class Eff_16 : Eff
{
}
