/// <summary>
/// Special will restore: takes every debuff off.
/// </summary>
public class Eff_31 : Eff
{
    public override void Act()
    {
        to.RemoveEff(TRIGGER.Debuff);
    }
}
