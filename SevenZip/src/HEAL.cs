/// <summary>
/// One heal; Draw is a heal drawn from damage dealt.
/// </summary>
public class HEAL
{
    public enum TYPE
    {
        Normal,
        Draw,
    }

    public TYPE type = TYPE.Normal;
    public float Value;
}
