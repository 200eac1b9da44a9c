/*
 * Exposes this instance as Ins, which GameChargeManager uses to open the charge panel.
 */
using UnityEngine;

public class Game_Con_Charge : GameUIConbase{

    public static Game_Con_Charge Ins;
    void Awake()
    {
        Ins = this;
    }
}
