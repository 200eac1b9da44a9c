using UnityEngine;

/// <summary>
/// 配置 --- 阵容调整
/// </summary>
public class GameUI_Con_TeamChange : GameUIConbase
{
    /// <summary>
    /// Opener whose Awake stores the latest instance in Ins.
    /// </summary>
    public static GameUI_Con_TeamChange Ins;
    void Awake()
    {
		Ins = this; 
	}
}
