/// <summary>
/// Worked example for Attack at strength level 10, advance level 0: base times (1 + 55% × 10 /
/// 100%), which is base times 6.5. Values run 1 to 7 from Attack.
/// </summary>
public enum EquipmentType
{
	/// <summary>
	/// 攻击装备： 卡片基础攻击 *（1 +（装备类型为攻击：55 % *当前强化等级 + 装备进阶等级 * x）/ 100％）
	/// </summary>
	Attack = 1,
	
	/// <summary>
	/// 攻击穿透加成装备： 卡片基础穿透 *（1 +（装备类型为穿透器：49 % *当前强化等级 + 装备进阶等级 * x）/ 100％）
	/// </summary>
	Pt,
	
	/// <summary>
	/// 防御装备： 卡片基础防御 *（1 +（装备类型为防具：55 % *当前强化等级 + 装备进阶等级 * x）/ 100％）
	/// </summary>
	PDef,
	
	/// <summary>
	/// 技能攻击装备： 卡片*基础技能攻击 *（1 +（技能类型的装备类型设备攻击：60％*当前强化等级+装备进阶等级* x）/ 100％）
	/// </summary>
	mAttack,
	
	/// <summary>
	/// 技能攻击穿透加成设备： 卡片*基础技能穿透 *（1 +（技能型装备穿透：40％*当前强化等级+装备进阶等级* x）/ 100％）
	/// </summary>
	Mt,
	
	/// <summary>
	/// 技能防御装备： 卡片基础技能防御 *（1 +（技能类型的装备类型装备：60 % *当前强化等级 + 装备进阶等级 * x）/ 100％）
	/// </summary>
	MDef,
	
	/// <summary>
	/// 生命装备： 卡片基础HP *（1 +（装备类型HP：33 % *当前强化等级 + 装备进阶等级 * x）/ 100％）
	/// </summary>
	HP
};
