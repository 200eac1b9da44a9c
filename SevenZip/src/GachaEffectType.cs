/// <summary>
/// Eight gacha effect kinds, from Pet at 0 through HuntTreasureTen at 7.
/// </summary>
public enum GachaEffectType
{
	Pet =0,
	
	PetTen,
	
	SkillOnce,
	
	SkillTen,
	
	DaoJu,
	
	LiBao,
	
	HuntTreasureOnce,
	
	HuntTreasureTen,
}
