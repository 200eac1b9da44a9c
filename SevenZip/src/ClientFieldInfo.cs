/// <summary>
/// Result of GetClientFieldCtrl(fieldId): a short id such as "2_3" and the field name.
/// </summary>
public class ClientFieldInfo
{
	public string id;

	public string fieldName;
}
