/// <summary>
/// Critical level changed by CriticlLv while it lasts.
/// </summary>
public class Eff_11 : Eff
{
    public int CriticlLv;

    public override void Act()
    {
        to.Copy.criticalLevel += CriticlLv;
    }

    public override void Over()
    {
        to.Copy.criticalLevel -= CriticlLv;
    }
}
