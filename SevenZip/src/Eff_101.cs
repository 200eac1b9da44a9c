/// <summary>
/// Mysterious guardian: a lowered defence enhance level goes back to zero when put on and at each
/// round over.
/// </summary>
public class Eff_101 : Eff
{
    public override void Act()
    {
        if (to.Copy.pi < 0)
        {
            to.Copy.pi = 0;
        }
    }

    public override void Tick()
    {
        Act();
    }
}
