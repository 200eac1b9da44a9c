/// <summary>
/// Holds an email id, an integer type, a drop id, string parameters and a timestamp string.
/// </summary>
public class ServerEmailInfoCtrl
{
    public string emailId;
    public int type;
    public string dropId;
    public string[] parameter;
    public string createTimestamp;
}
