/// <summary>
/// A value shown over a fighter's head (Monster.ShowVALUE hands it to WordLayer).
/// </summary>
public class Numerical
{
}
