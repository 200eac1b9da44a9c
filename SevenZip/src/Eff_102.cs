/// <summary>
/// Magic shell: while it lasts, debuffs from other ghosts do not take hold (see Ghost.InsertEff).
/// </summary>
public class Eff_102 : Eff
{
}
