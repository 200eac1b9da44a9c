/// <summary>
/// Heal (Fc_1); as a Buff it heals again at each round over while it lasts.
/// </summary>
public class Eff_1 : Eff
{
}
