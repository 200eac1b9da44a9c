/*
 * Shows one skill's icon, level, name, description, quality text and quality background; SetLevel
 * later updates only the level label.
 */
using UnityEngine;

public class GameUI_Ctrl_UpgrateMainSkill : MonoBehaviour
{
    public GameSkillCtrl skill;
    public UILabel level;
    public UILabel name;
    public UILabel quality;
    public UILabel desc;
    public GameUI_Ctrl_EffPlayer effPlayer;
    public UITexture icon;
    public UISprite skillBG;

    public void Init()
    {
        // skill must be set before Init, since every step reads it.
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(skill.icon);
        level.text = skill.level.ToString();
        // This text stays only for qualities the switch below does not list; listed ones overwrite
        // it with localized names.
        quality.text = GameTools.GetQualityFont(skill.quality);
        name.color = GameTools.GetSkillColor(skill.quality);
        switch (skill.quality)
        {
            case QuType.BAI:
                quality.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_23);
                break;
            case QuType.LV:
                quality.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_24);
                break;
            case QuType.LAN:
                quality.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_25);
                break;
            case QuType.ZI:
                quality.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_26);
                break;
            case QuType.CHENG:
                quality.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_27);
                break;
            case QuType.HEI:
                // HEI reuses the CHENG text, wrapped in an NGUI color tag.
                quality.text = "[888888]" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_27) + "[-]";
                break;
            default:
                break;
        }
        desc.text = skill.desc;
        name.text = skill.name;
        // The background sprite name is Q_ plus the quality's enum number, so quality 2 uses Q_2.
        skillBG.spriteName = "Q_" + ((int)skill.quality).ToString();
    }

    public void SetLevel(int _level)
    {
        level.text = _level.ToString();
    }
}
