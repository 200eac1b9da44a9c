/// <summary>
/// Damage over time (Fc_2): hits once when put on and again at each round over.
/// </summary>
public class Eff_2 : Eff
{
}
