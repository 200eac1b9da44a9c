/// <summary>
/// Achievement kinds with explicit codes 9, 10 and 11; no member is below 9.
/// </summary>
public enum AchieveType
{
	GachaSkill = 9,
	UpdateEquip = 10,
	LuckCat = 11,
}
