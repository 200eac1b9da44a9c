/// <summary>
/// Clears a raised defence enhance level (Fc_6 only picks targets with pi above zero).
/// </summary>
public class Eff_6 : Eff
{
    public override void Act()
    {
        if (to.Copy.pi > 0)
        {
            to.Copy.pi = 0;
        }
    }
}
