/// <summary>
/// Drag direction values in declaration order: LEFT is 0 and RIGHT is 1.
/// </summary>
public enum DragEnum
{
	LEFT,
	RIGHT
}
