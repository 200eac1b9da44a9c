/// <summary>
/// Caps each hit the holder takes at value.
/// </summary>
public class Eff_25 : Eff
{
    public float value;

    public override void TakeDamage(DAMAGE hit)
    {
        if (value > 0 && hit.Value > value)
        {
            hit.Value = value;
        }
    }
}
