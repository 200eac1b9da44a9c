/// <summary>
/// Defence enhance level lowered (Fc_19 gives a negative enhance).
/// </summary>
public class Eff_19 : Eff_5
{
}
