/*
 * Before opening, copies the static equipType onto GameUI_GamePetChoose_Equipment, and Awake sets
 * Ins.
 */
using UnityEngine;

public class GameUI_Con_Choose_Equipment : GameUIConbase
{
    public static EquipmentPositionType equipType;
    public static GameUI_Con_Choose_Equipment Ins;

    void Awake()
    {
        Ins = this;
    }

    public override void InitObj()
    {
        GameUI_GamePetChoose_Equipment.equipType = equipType;
    }
}
