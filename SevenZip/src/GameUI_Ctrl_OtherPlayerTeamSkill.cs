/*
 * Shows one skill slot of another player's team. A non-null server skill is resolved by artId to
 * its client definition for icon, quality frame, coloured name, star width and level. A null skill
 * hides these widgets. The optional fix texture is disabled in both branches.
 */
using UnityEngine;


public class GameUI_Ctrl_OtherPlayerTeamSkill : MonoBehaviour
{
    //技能信息
    public ServerSkillCtrl skill;

    //技能ICON
    public UITexture icon;
    //技能禁封
    public UITexture fix;
    //技能品质
    public UISprite skillQuality;
    //技能名称
    public UILabel skillName;
    //技能星
    public UISprite star;
    //技能等级
    public UILabel level;

    public void Init()
    {
        if (skill != null)
        {
            icon.enabled = true;
            if (fix != null)
            {
                fix.enabled = false;
            }
            skillQuality.enabled = true;
            // The name is shown or hidden through its parent object, so anything else under that
            // parent toggles with it.
            skillName.gameObject.transform.parent.gameObject.SetActive(true);
            star.enabled = true;
            level.enabled = true;
            ClientSkillCtrl ctrl = ClientSkillData.Instance.GetClientSkillCtrl(skill.artId);
            icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(ctrl.icon);
            skillQuality.spriteName = "Q_" + ctrl.quality;
            skillName.text = ctrl.name;
            skillName.color = GameTools.GetSkillColor((QuType)ctrl.quality);
            // Star width grows by 60 units per quality step; quality 3 gives 180 by 60.
            star.gameObject.transform.localScale = new Vector3(60 * ctrl.quality, 60, 1);
            level.text = skill.level.ToString();
        }
        else
        {
            icon.enabled = false;
            if (fix != null)
            {
                fix.enabled = false;
            }
            skillQuality.enabled = false;
            skillName.gameObject.transform.parent.gameObject.SetActive(false);
            star.enabled = false;
            level.enabled = false;
        }
    }
}
