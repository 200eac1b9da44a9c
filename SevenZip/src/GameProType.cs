/// <summary>
/// NONE is -1 and CRYSTAL 0; codes skip 18 and 19, jumping from TENACITYLV 17 to BLOCKLV 20.
/// </summary>
public enum GameProType
{
	NONE = -1,
	CRYSTAL = 0,
	STRENGTH,
	INTELLIGENCE,
	ARTIFICE,
	ATTACK,
	HP,
	CRITICAL,
	TENACITY,
	DODGE,
	HIT,
	BLOCK,
	WRECK,
	PSTRIKE,
	MSTRIKE,
	PDEF,
	MDEF,
	CRITICALLV,
	TENACITYLV,
	BLOCKLV = 20,
	WRECKLV = 21,
	SPEED =22,
	EXP = 23,

}
