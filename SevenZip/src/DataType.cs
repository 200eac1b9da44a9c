/// <summary>
/// Data type.
/// </summary>
public enum DataType
{
	//Enter zone
	ENTERZONE,
	
	/// <summary>
	/// LEVELUP is 1 and CREATEROLE 2, after ENTERZONE at 0.
	/// </summary>
	LEVELUP,
	
	CREATEROLE,
}
