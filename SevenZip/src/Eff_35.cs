/// <summary>
/// Wreck level lowered (Fc_35 gives a negative WreckLv).
/// </summary>
public class Eff_35 : Eff_9
{
}
