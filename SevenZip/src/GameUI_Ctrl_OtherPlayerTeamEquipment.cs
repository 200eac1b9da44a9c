/*
 * Shows one equipment slot of another player's team. When the server entry is set, its id is
 * looked up in the client equipment table for icon, name and quality colour. When it is null, all
 * three widgets are hidden.
 */
using UnityEngine;


public class GameUI_Ctrl_OtherPlayerTeamEquipment : MonoBehaviour
{
    //装备信息
    public ServerEquipmentCtrl equipment;


    //装备ICON
    public UITexture equipmentIcon;
    //装备名称
    public UILabel equipmentName;
    //装备等级
    public UILabel equipmentLevel;

    public void Init()
    {
        if (equipment != null)
        {
            equipmentIcon.enabled = true;
            equipmentName.enabled = true;
            equipmentLevel.enabled = true;
            // Icon, name and quality come from the client definition; only the strength level
            // shown below comes from the server entry.
            ClientEquipmentCtrl equ = ClientEquipment.Instance.GetEquipCtrl(equipment.equipmentId);
            equipmentIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equ.icon);
            equipmentName.text = equ.name;
            equipmentName.color = GameTools.GetSkillColor((QuType)equ.quality);
            equipmentLevel.text = equipment.strengthLevel.ToString();
        }
        else
        {
            equipmentIcon.enabled = false;
            equipmentName.enabled = false;
            equipmentLevel.enabled = false;
        }
    }
}
