/// <summary>
/// This is the train type.
/// </summary>
public enum GameTrainType {
	/// <summary>
	/// Explicit 1 to 4; 0 matches no member.
	/// </summary>
	TYPE1 = 1,
	TYPE2 = 2,
	TYPE3 = 3,
	TYPE4 = 4
}
