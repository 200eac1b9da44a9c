/*
 * Awake publishes this holder through Ins, and nothing else is overridden.
 */
using UnityEngine;

public class GameUI_Con_EquipChooseRefine : GameUIConbase
{
    public static GameUI_Con_EquipChooseRefine Ins;
    void Awake()
    {
        Ins = this;
    }
}
