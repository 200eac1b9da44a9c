/*
 * On InitObj, hands the static equipmentId to GameUI_GameEquipmentUpdrate; Awake stores the live
 * instance in Ins.
 */
using UnityEngine;

public class GameUI_Con_Upgrade_Equipment : GameUIConbase 
{
    public static string equipmentId;

    public static GameUI_Con_Upgrade_Equipment Ins;

    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_GameEquipmentUpdrate.equipmentId = equipmentId;
    }
}
