/// <summary>
/// Bundle categories Pet, BattleField and Npc take implicit values 0 to 2.
/// </summary>
public enum BundleType
{
	Pet,
	
	BattleField,
	
	Npc,
	
};
