/// <summary>
/// Skill hit (Fc_42, Fc_49), or the feedback a caster takes (Fc_20).
/// </summary>
public class Eff_42 : Eff
{
}
