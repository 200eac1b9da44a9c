/// <summary>
/// Codes are explicit and out of order: INIT 0, LOGIN 1, LOGOUT 3; no member has 2.
/// </summary>
public enum CallBackType
{
	LOGIN = 1,
	INIT = 0,
	LOGOUT = 3,
}
