/// <summary>
/// Urgent heal (Fc_41).
/// </summary>
public class Eff_41 : Eff
{
}
