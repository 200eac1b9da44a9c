/// <summary>
/// Block level changed by BlockLv while it lasts.
/// </summary>
public class Eff_13 : Eff
{
    public int BlockLv;

    public override void Act()
    {
        to.Copy.blockLevel += BlockLv;
    }

    public override void Over()
    {
        to.Copy.blockLevel -= BlockLv;
    }
}
