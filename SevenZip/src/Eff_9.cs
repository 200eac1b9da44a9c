/// <summary>
/// Wreck level (defence break) changed by WreckLv while it lasts.
/// </summary>
public class Eff_9 : Eff
{
    public int WreckLv;

    public override void Act()
    {
        to.Copy.wreckLevel += WreckLv;
    }

    public override void Over()
    {
        to.Copy.wreckLevel -= WreckLv;
    }
}
