/// <summary>
/// Nine tags: stone groups take values 0 to 4 and pet groups 5 to 8.
/// </summary>
public enum GameTagType
{
	STONE_ALL = 0,
	STONE_CRYSTAL = 1,
	STONE_ALLWHITE = 2,
	STONE_ALLGREEN = 3,
	STONE_ALLBLUE = 4,
	PET_ALL = 5,
	PET_ALLWHITE = 6,
	PET_ALLGREEN = 7,
	PET_ALLBLUE = 8
}
