/*
 * Exposes this instance as Ins, which GameChargeManager uses to open the charge dialog.
 */
using UnityEngine;

public class Game_Con_ChargeDialog : GameUIConbase{

    public static Game_Con_ChargeDialog Ins;
    void Awake()
    {
        Ins = this;
    }
}
