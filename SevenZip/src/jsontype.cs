/// <summary>
/// Kind of a node read by MyJson.
/// </summary>
public enum jsontype
{
	Object,
	Array,
	String,
	Number,
}
