/*
 * Shows one stone's details from GameStone.Instance.allStonesDic: name, level, value, quality
 * text, icon and the localized property name. When the stone is set in a team, it also shows that
 * team card's name. stoneId must be set and present in allStonesDic before Init runs. Init always
 * ends with the tag hidden, and AddTag and RemoveTag only toggle that sprite.
 */
using UnityEngine;

public class GameUI_Ctrl_Stone : MonoBehaviour 
{
    public string stoneId;
    public UILabel name;
    public UILabel stateName;//镶嵌状态
    public UILabel stateValue;//镶嵌状态值
    public UILabel level;
    public UILabel proName;
    public UILabel proValue;
    public UILabel quality;
    public UISprite tag;
    public UITexture icon;
    public int index;
    public int baseIndex;//初始化时用这个 

	public void Init() 
    {
        GameStoneCtrl ctrl = GameStone.Instance.allStonesDic[stoneId];
        name.text = ctrl.name;

        level.text = ctrl.level.ToString();
        proValue.text =ctrl.val.ToString();
        // The quality text is one Chinese colour word per tier. HEI reuses the CHENG character
        // inside NGUI gray colour tags. Unlisted qualities leave the previous text.
        switch (ctrl.quality)
        {
            case QuType.BAI:
                quality.text = "白";
                break;
            case QuType.LV:
                quality.text = "绿";
                break;
            case QuType.LAN:
                quality.text = "蓝";
                break;
            case QuType.ZI:
                quality.text = "紫";
                break;
            case QuType.CHENG:
                quality.text = "橙";
                break;
            case QuType.HEI:
                quality.text = "[888888]橙[-]";
                break;
        }

        // The icon comes from the stone texture loader, keyed by ctrl.icon.
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(ctrl.icon);

        // EXP and any unlisted type leave proName as it was.
        switch(ctrl.type)
        {
            case GameProType.STRENGTH:
                proName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_1);
                break;
            case GameProType.INTELLIGENCE:
                proName.text =ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_2);
                break;
            case GameProType.ARTIFICE:
                proName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_3);
                break;
            case GameProType.CRYSTAL:
                proName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_21);
                break;
            case GameProType.PSTRIKE:
                proName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_12);
                break;
            case GameProType.MDEF:
                proName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_14);
                break;
            case GameProType.PDEF:
                proName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_13);
                break;
            case GameProType.EXP:
                break;
        }
        // teamIndex -1 means the stone is in no team. Otherwise it indexes
        // GameTeam.Instance.teams, and the name of that team's card is shown.
        if (ctrl.teamIndex != -1)
        {
            stateName.enabled = true;
            stateValue.enabled = true;
            stateValue.text = GameTeam.Instance.teams[ctrl.teamIndex].card.data.name;
        }
        else 
        {
            stateName.enabled = false;
            stateValue.enabled = false;
            
        }
        // The tag is reset every time the panel is refilled.
        RemoveTag();
	}

    public void RemoveTag()
    {
        tag.enabled = false;
    }

    public void AddTag()
    {
        tag.enabled = true;
    }
}
