/*
 * Shows one skill slot: InitData hides the icon, the background and the label groups when skill is
 * null, and otherwise fills them from the skill.
 */
using UnityEngine;

public class GameUI_Ctrl_UpgrateSkill : MonoBehaviour
{
    public GameSkillCtrl skill;
    public int index;
    public UITexture icon;
    public UISprite bg;
    public UILabel name;
    public UILabel level;
    public GameUI_Ctrl_EffPlayer effPlayer;

    public void InitData()
    {
        if (skill == null)
        {
            icon.enabled = false;
            bg.enabled = false;
            // The parents of the level and name labels are toggled, so whatever else sits under
            // those parents hides along with the labels.
            level.gameObject.transform.parent.gameObject.SetActive(false);
            name.gameObject.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            level.gameObject.transform.parent.gameObject.SetActive(true);
            name.gameObject.transform.parent.gameObject.SetActive(true);
            icon.enabled = true;
            bg.enabled = true;
            // The background sprite is Q_ plus the quality's enum number, matching the main skill
            // panel.
            bg.spriteName = "Q_" + ((int)skill.quality).ToString();
            icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(skill.icon);
            name.color = GameTools.GetSkillColor(skill.quality);
            name.text = skill.name;
            level.text = skill.level.ToString();
        }
    }
}
