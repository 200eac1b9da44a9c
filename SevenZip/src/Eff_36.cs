/// <summary>
/// Tenacity level lowered by TenacityLv (negative) while it lasts.
/// </summary>
public class Eff_36 : Eff
{
    public int TenacityLv;

    public override void Act()
    {
        to.Copy.tenacityLevel += TenacityLv;
    }

    public override void Over()
    {
        to.Copy.tenacityLevel -= TenacityLv;
    }
}
