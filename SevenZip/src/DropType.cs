/// <summary>
/// Drop kinds start with CARD at 1, so 0 matches no member, and AddCard ends at 19.
/// </summary>
public enum DropType
{
	CARD = 1,
	
	SKILL,
	
	EQUIP,
	
	ITEM,
	
	STONE,
	
	GEM,
	
	ST,
	
	SP,
	
	EXP,
	
	GOLD,
	
	SkillChip,
	
	EquipmentChip,
	
	CardChip,
	
	Trp,
	
	HUOLI,
	
	MEDLCHIP,
	
	CRYSTAL,
	
	HONORPOINT,
	
	AddCard
}
