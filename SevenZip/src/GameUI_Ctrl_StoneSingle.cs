/*
 * One stone slot of a team. AddStone shows the stone found by stoneId, and RemoveStone hides it
 * and clears stoneId. Clear drops the label and icon references, after which RemoveStone takes its
 * null branch.
 */
using UnityEngine;

public class GameUI_Ctrl_StoneSingle : MonoBehaviour {
    public UITexture icon;
    public UILabel stoneName;
    public UILabel stoneLevel;
    public UILabel openLevel;
    public int position;
    public string stoneId = string.Empty;

    public void AddStone()
    {
        GameStoneCtrl ctrl = GameStone.Instance.allStonesDic[stoneId];
        // The icon is loaded through LoadEquip, using the stone's icon name.
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(ctrl.icon);
        icon.enabled = true;

        stoneName.text = ctrl.name;
        // The name colour follows the stone's quality.
        stoneName.color = GameTools.GetSkillColor(ctrl.quality);
        stoneLevel.enabled = true;

        stoneLevel.text = ctrl.level.ToString();
    }

    public void RemoveStone()
    {
        // If icon is null after Clear, only the text (when its label remains) and id are reset.
        if (icon == null)
        {
            if (stoneName != null)
                stoneName.text = string.Empty;
            stoneId = string.Empty;
            return;
        }
        icon.enabled = false;

        stoneLevel.enabled = false;

        stoneName.text = string.Empty;

        stoneId = string.Empty;
    }

    public void Clear() 
    {
        icon = null;
        stoneName = null;
        stoneLevel = null;
    }
}
