/*
 * Draws one full equipment row for the refine picker from GameEquipment.dic by equipmentId. It
 * shows the name coloured by quality, the level, the quality background and stars, the owning card
 * if the item is equipped, and one stat chosen by equipment type. Init always leaves the row
 * unselected, so the owner applies the mark with AddTag where needed. Clear drops the widget
 * references, and Init cannot run after it.
 */
using UnityEngine;

public class GameUI_Ctrl_EquipmentItemRefine : MonoBehaviour
{

    public UILabel name;
    public UILabel level;
    public UILabel state;
    public UILabel stateValue;
    public UILabel valName;
    public UILabel valValue;
    public UILabel quVal;

    public UISprite tag;

    public UISprite qualityBG;
    public UISprite star;

    public UITexture icon;
    public int index;
    public int baseIndex;
    public string equipmentId;

    public void Init()
    {
        GameEquipmentCtrl g = GameEquipment.Instance.dic[equipmentId];

        name.text = g.name;
        level.text = "" + g.level;

        // Here quality is an enum, cast to int for the sprite name and the star width. In this row
        // the star width has no cap, unlike the chip rows.
        qualityBG.spriteName = "QualityBG_" + ((int)g.quality).ToString();

        quVal.text = GameTools.GetQualityFont(g.quality);
        name.color = GameTools.GetSkillColor(g.quality);

        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(g.icon);

        star.gameObject.transform.localScale = new Vector3(60 * ((int)g.quality), 60, 1);

        // teamIndex -1 means the item is in no team. Otherwise it indexes GameTeam's teams, and
        // that card's name is shown beside the LANG_35 label.
        if (g.teamIndex != -1)
        {
            GameCardCtrl tempCard = GameTeam.Instance.teams[g.teamIndex].card;
            state.enabled = true;
            stateValue.enabled = true;
            stateValue.text = tempCard.data.name;
            state.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_35);
        }
        else
        {
            // The state label stays visible with the LANG_34 text, padded by three spaces; only
            // the card name is hidden.
            state.text = "   " + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_34);
            stateValue.enabled = false;
        }

        // Only these five types set a stat. Any other type leaves valName with its earlier text.
        switch (g.type)
        {

            case EquipmentType.Attack:
                valValue.text = g.Attack.ToString();
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_4) + ":";
                break;

            case EquipmentType.HP:
                valValue.text = g.Hp.ToString();
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_5) + ":";
                break;

            case EquipmentType.MDef:
                valValue.text = g.MDef.ToString();
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_14) + ":";
                break;

            case EquipmentType.PDef:
                valValue.text = g.PDef.ToString();
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_13) + ":";
                break;

            case EquipmentType.Pt:
                valValue.text = g.Pt.ToString();
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_12) + ":";
                break;
        }

        // The name and the number are merged into one label, as "name: 120", and the separate
        // value label is hidden.
        valName.text = valName.text + " " + valValue.text;
        valValue.gameObject.SetActive(false);
        RemoveTag();
    }

    public void AddTag()
    {
        tag.enabled = true;
    }
    public void RemoveTag()
    {
        tag.enabled = false;
    }

    public void Clear()
    {

        name = null;
        level = null;
        state = null;
        stateValue = null;
        valName = null;
        valValue = null;
        tag = null;
        qualityBG = null;
        star = null;
        icon = null;
    }
}
