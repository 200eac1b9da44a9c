/// <summary>
/// Full will: a lowered defence enhance level goes back to zero.
/// </summary>
public class Eff_33 : Eff
{
    public override void Act()
    {
        if (to.Copy.pi < 0)
        {
            to.Copy.pi = 0;
        }
    }
}
