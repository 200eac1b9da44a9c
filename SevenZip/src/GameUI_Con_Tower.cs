using UnityEngine;

/// <summary>
/// 配置 --- 无尽神殿
/// </summary>
public class GameUI_Con_Tower : GameUIConbase
{
	/// <summary>
	/// Opener whose Awake stores the latest instance in Ins.
	/// </summary>
	public static GameUI_Con_Tower Ins;
    void Awake()
    {
		Ins = this;
	}
}
