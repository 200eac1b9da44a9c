/// <summary>
/// Tenacity level changed by tenacityLv while it lasts.
/// </summary>
public class Eff_10 : Eff
{
    public int tenacityLv;

    public override void Act()
    {
        to.Copy.tenacityLevel += tenacityLv;
    }

    public override void Over()
    {
        to.Copy.tenacityLevel -= tenacityLv;
    }
}
