/// <summary>
/// Three kinds in declaration order: NORMAL is 0, SKILL 1 and COMBO 2.
/// </summary>
public enum CENType
{
	NORMAL = 0,
	SKILL,
	COMBO,
}
