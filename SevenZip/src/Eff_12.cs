/// <summary>
/// Dodge level changed by DodgeLv while it lasts.
/// </summary>
public class Eff_12 : Eff
{
    public int DodgeLv;

    public override void Act()
    {
        to.Copy.dodgeLevel += DodgeLv;
    }

    public override void Over()
    {
        to.Copy.dodgeLevel -= DodgeLv;
    }
}
