/// <summary>
/// Five login preference keys valued 0 to 4, starting with EnLoginType.
/// </summary>
public enum EnLoginPrefer
{
	EnLoginType = 0,
	EnLoginName,
	EnLoginPass,
	EnLoginEmailName,
	EnLoginEmailPass,
}
