/*
 * Shows one skill in a list using the same client skill data as the reset entry. Hide greys the
 * icon, and a click opens the skill detail view with a new GameSkillCtrl.
 */
using UnityEngine;

public class GameUI_Ctrl_SkillListCtrl : MonoBehaviour
{
    public UISprite quality;
    public UITexture icon;
    public UILabel name;

    public string skillId;

    public void Init()
    {
        ClientSkillCtrl ctrl = ClientSkillData.Instance.dic[skillId];
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(ctrl.icon);
        name.text = ctrl.name;
        quality.spriteName = "Q_" + ctrl.quality;
        name.color = GameTools.GetSkillColor((QuType)ctrl.quality);
    }

    public void Hide()
    {
        // This tints the icon to half brightness and keeps full alpha. Init does not touch
        // icon.color, so an entry that is greyed stays grey after Init runs again.
        icon.color = new Color(0.5f, 0.5f, 0.5f, 1);
    }

    private void OnClick()
    {
        GameSkillCtrl skill = new GameSkillCtrl();
        skill.InitData(skillId, string.Empty, 1);

        GameUI_Con_Detail_Skill.skill = skill;
        GameUI_Con_Detail_Skill.Ins.InstanceUIObj();
    }
}
