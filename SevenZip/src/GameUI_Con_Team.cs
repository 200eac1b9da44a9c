using UnityEngine;

/// <summary>
/// 配置 --- 阵容
/// </summary>
public class GameUI_Con_Team : GameUIConbase
{
    /// <summary>
    /// Opener whose Awake stores the latest instance in Ins.
    /// </summary>
    public static GameUI_Con_Team Ins;

    void Awake()
    { 
		Ins = this; 
	}
}
