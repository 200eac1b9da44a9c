/// <summary>
/// Banish: until its next turn, which it loses, the ghost takes no hit.
/// </summary>
public class Eff_23 : Eff
{
    public override void Act()
    {
        to.Banish = true;
    }
}
