/// <summary>
/// Charge type.
/// </summary>
public enum ChargeType
{
	//Dialog actived.
	Dialog,
	
	//Main panel active.
	MainPanel
}
