/// <summary>
/// Defence enhance level (pi) raised by enhance; taken back when a counted effect ends.
/// </summary>
public class Eff_5 : Eff
{
    public int enhance;

    public override void Act()
    {
        to.Copy.pi += enhance;
    }

    public override void Over()
    {
        to.Copy.pi -= enhance;
    }
}
