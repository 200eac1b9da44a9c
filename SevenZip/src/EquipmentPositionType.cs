/// <summary>
/// This is the equipment position type form equipment_all.txt.
/// 配置表中使用的装备类型ID
/// </summary>
//装备类型
public enum EquipmentPositionType
{
	//这是全类型装备。如符文碎片
	ALL = 0,
	
	//攻击弓
	ATTACK = 1,
	
	//法杖
	PENETRATE = 2,
	
	//Hp 护盾
	HP = 3,
	
	//物穿弓
	PD = 4,
	
	//法穿法杖
	MD = 5,
}
