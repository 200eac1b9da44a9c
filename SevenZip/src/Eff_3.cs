/// <summary>
/// Debuff that holds the ghost: it takes no turn while it carries this (see Ghost.CanAct).
/// </summary>
public class Eff_3 : Eff
{
}
