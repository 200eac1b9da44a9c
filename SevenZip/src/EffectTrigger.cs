/// <summary>
/// 技能被动效果触发时机
/// </summary>
//通用技能触发时机
public enum EffectTrigger{
	//立即执行
	RightNow = 0,
	//本轮结束后,下轮开始前
	RoundOver,
	//技能执行前
	BeforeAction,
	//技能执行后,下一次技能执行前
	AfterAction,
	//技能所有伤害结算前
	BeforeHurt,
}
