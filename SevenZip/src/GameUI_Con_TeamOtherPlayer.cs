using UnityEngine;

/// <summary>
/// 角色面板
/// 配置 --- 其它玩家信息面板
/// </summary>
public class GameUI_Con_TeamOtherPlayer : GameUIConbase
{
	/// <summary>
	/// Opener whose Awake stores the latest instance in Ins.
	/// </summary>
	public static GameUI_Con_TeamOtherPlayer Ins;

    void Awake()
    {
		Ins = this; 
	}
}
