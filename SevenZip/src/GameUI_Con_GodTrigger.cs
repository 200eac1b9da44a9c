/*
 * Sets Ins on Awake and carries a messageId that is empty by default.
 */
using UnityEngine;

public class GameUI_Con_GodTrigger : GameUIConbase
{
    public static GameUI_Con_GodTrigger Ins;
    public string messageId = string.Empty;
    void Awake()
    {
        Ins = this;
    }

}
