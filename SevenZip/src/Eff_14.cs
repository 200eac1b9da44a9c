/// <summary>
/// Hit level changed by HitLv while it lasts.
/// </summary>
public class Eff_14 : Eff
{
    public int HitLv;

    public override void Act()
    {
        to.Copy.hitLevel += HitLv;
    }

    public override void Over()
    {
        to.Copy.hitLevel -= HitLv;
    }
}
