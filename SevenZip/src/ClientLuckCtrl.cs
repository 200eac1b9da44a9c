/// <summary>
/// One deserialized luck entry holding a name, a description, a type and a value.
/// </summary>
public class ClientLuckCtrl
{
    public string description;
    public string luckName;
    public int type;
    public int value;
}
