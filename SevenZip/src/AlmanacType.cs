/// <summary>
/// Three almanac categories, card, skill and equipment, valued 0 to 2.
/// </summary>
public enum AlmanacType
{
	CARD,
	SKILL,
	EQUIPMENT
}
