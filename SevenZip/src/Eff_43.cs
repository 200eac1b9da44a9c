/// <summary>
/// Drain: the target takes the damage and the caster heals as much, again at each round over.
/// </summary>
public class Eff_43 : Eff
{
    public override void Act()
    {
        Hit(to);
        from.TakeHeal(heal);
    }
}
