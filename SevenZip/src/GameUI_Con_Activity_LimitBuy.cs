/*
 * Publishes the most recently awakened instance through the static Ins field.
 */
using UnityEngine;

public class GameUI_Con_Activity_LimitBuy : GameUIConbase {
    public static GameUI_Con_Activity_LimitBuy Ins;
    void Awake()
    {
        Ins = this;
    }
}
