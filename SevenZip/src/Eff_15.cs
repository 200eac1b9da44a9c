/// <summary>
/// Mirror on the caster: Fc_15 has made its special attack, used on its next turn.
/// </summary>
public class Eff_15 : Eff
{
}
