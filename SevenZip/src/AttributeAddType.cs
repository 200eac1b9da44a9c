/// <summary>
/// This is the attribute add type
/// 
/// 1.   力量 strenghth  
/// 2.   智力 intelligence  
/// 3.   诈欺 Artifice  
/// 4.   攻击 attack
/// 5.   生命 HP
/// 6.   会心 Critical
/// 7.   强攻 Tenacity
/// 8.   回避 Dodge         
/// 9.   命中 Hit           
/// 10.  格挡 Block
/// 11.  强打 Wreck
/// 12.  物攻 Pt
/// 13.  魔攻 Mt            
/// 14.  物防 Pd
/// 15.  魔防 Md
/// 16.  会心等级
/// 17.  强攻等级
/// 18.  回避等级
/// 19.  命中等级
/// 20.  格挡等级
/// 21.  强打等级
/// 22.  速度 Speed
/// </summary>
public enum AttributeAddType
{
	/// <summary>
	/// NONE is 0, the default of an unset field, so an uninitialised value reads as no attribute.
	/// Numbering runs 1 to 22 without gaps, matching the list above.
	/// </summary>
	NONE = 0,
	STRENGHTH = 1,
	INTELLIGENCE= 2,
	ARTIFICE = 3,
	ATTACK = 4,
	HP = 5,
	CRITICAL = 6,
	TENACITY = 7,
	DODGE = 8,
	HIT = 9,
	BLOCK = 10,
	WRECK = 11,
	PT = 12,
	MT = 13,
	PD = 14,
	MD = 15,
	/// <summary>
	/// The LV members 16 to 21 mirror CRITICAL through WRECKLV's base stats in the same order, each
	/// 10 higher.
	/// </summary>
	CRITICALLV = 16,
	TENACITYLV = 17,
	DODGELV = 18,
	HITLV = 19,
	BLOCKLV = 20,
	WRECKLV = 21,
	SPEED = 22,


}
