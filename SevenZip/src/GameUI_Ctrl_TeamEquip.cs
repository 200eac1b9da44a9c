/*
 * Shows one equipment slot. AddEquip looks up equipId in GameEquipment.Instance.dic and fills in
 * the icon, the quality-colored name and the level. RemoveEquip hides them and resets equipId to
 * empty.
 */
using UnityEngine;

public class GameUI_Ctrl_TeamEquip : MonoBehaviour {

    public UITexture icon;
    public UILabel equipName;
    public UILabel equipmemtLevel;
    public int position;
    public string equipId = string.Empty;

    public void AddEquip()
    {
        // The caller has to set equipId before calling this.
        GameEquipmentCtrl equip = GameEquipment.Instance.dic[equipId];
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(equip.icon);
        icon.enabled = true;
        equipName.text = equip.name;
        equipName.color = GameTools.GetSkillColor(equip.quality);
        equipmemtLevel.enabled = true;
        equipmemtLevel.text = equip.level.ToString();
    }

    public void RemoveEquip()
    {
        // When icon is unset, only the name text and the id are reset.
        if (icon == null)
        {
            equipName.text = string.Empty;
            equipId = string.Empty;
            return;
        }
        icon.enabled = false;
        equipmemtLevel.enabled = false;
        equipName.text = string.Empty;
        equipId = string.Empty;
    }

    public void Clear()
    {
        icon = null;
        equipName = null;
        equipmemtLevel = null;
    }
}
