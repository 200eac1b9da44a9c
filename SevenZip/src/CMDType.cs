/// <summary>
/// Command kinds Attack, Skill and ETC, implicitly numbered 0, 1 and 2.
/// </summary>
public enum CMDType
{
	Attack,
	Skill,
	ETC,
}
