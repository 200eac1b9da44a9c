/*
 * Shows one skill entry chosen by skillId. Init fills the icon, quality sprite, name and name
 * colour from the client skill data. Hide and Appear switch between the normal and chosen
 * highlight objects. A click builds a new GameSkillCtrl for the skill, stores it in the detail
 * view's static field and then opens that view.
 */
using UnityEngine;

public class GameUI_Ctrl_ResetSkillCtrl : MonoBehaviour
{
    public UITexture icon;
    public UISprite quality;
    public UILabel name;

    public GameObject nor;
    public GameObject choose;

    public string skillId;

    public void Init()
    {
        ClientSkillCtrl skill = ClientSkillData.Instance.GetClientSkillCtrl(skillId);

        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(skill.icon);
        // The quality sprite name is "Q_" followed by the numeric quality, so quality 3 gives
        // "Q_3".
        quality.spriteName = "Q_" + skill.quality;
        name.text = skill.name;
        name.color = GameTools.GetSkillColor((QuType)skill.quality);
    }

    public void Hide()
    {
        nor.SetActive(true);
        choose.SetActive(false);
    }

    public void Appear()
    {
        nor.SetActive(false);
        choose.SetActive(true);
    }

    private void OnClick()
    {
        GameSkillCtrl skill = new GameSkillCtrl();
        skill.InitData(skillId, string.Empty, 1);

        GameUI_Con_Detail_Skill.skill = skill;
        GameUI_Con_Detail_Skill.Ins.InstanceUIObj();
    }
}
