/*
 * Stores the most recently awakened instance in the static Ins field.
 */
using UnityEngine;

/// <summary>
/// 每日消费
/// </summary>
public class GameUI_Con_Activity_DailyConsum : GameUIConbase {

    public static GameUI_Con_Activity_DailyConsum Ins;
    void Awake()
    {
        Ins = this;
    }

    
}
