/// <summary>
/// Battle modes numbered from 0: PVE, PVP, PVB, ELITE, then TOWER at 4.
/// </summary>
public enum BattleType
{
	PVE = 0,
	PVP,
	PVB,
	ELITE,
	TOWER,
}
