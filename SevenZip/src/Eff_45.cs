/// <summary>
/// Heal on the caster while its target's defence is raised (Fc_45).
/// </summary>
public class Eff_45 : Eff
{
}
