/// <summary>
/// Damage enhance level (pe) raised by enhance; taken back when a counted effect ends.
/// </summary>
public class Eff_4 : Eff
{
    public int enhance;

    public override void Act()
    {
        to.Copy.pe += enhance;
    }

    public override void Over()
    {
        to.Copy.pe -= enhance;
    }
}
