/// <summary>
/// Stun: the ghost loses its next turn.
/// </summary>
public class Eff_21 : Eff
{
    public override void Act()
    {
        to.Stun = true;
    }
}
