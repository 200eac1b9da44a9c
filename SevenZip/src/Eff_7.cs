/// <summary>
/// Clears a raised damage enhance level (Fc_7 only picks targets with pe above zero).
/// </summary>
public class Eff_7 : Eff
{
    public override void Act()
    {
        if (to.Copy.pe > 0)
        {
            to.Copy.pe = 0;
        }
    }
}
