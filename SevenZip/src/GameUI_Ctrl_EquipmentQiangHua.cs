/*
 * Fills the strengthening panel for one equipment item. A caller sets the id with SetEquipmentId
 * and then calls Init, which looks the item up in GameEquipment.dic. Init writes the icon, name,
 * owning card, quality text, level, current value, price, stat name and description. Clear drops
 * the widget references, and Init cannot run after it.
 */
using UnityEngine;

public class GameUI_Ctrl_EquipmentQiangHua : MonoBehaviour
{

    public string equipmentId;
    public UITexture icon;
    public UILabel equipmentName;
    public UILabel stateValue;
    public UILabel quality;
    public UILabel nowLevel;
    public UILabel nowVal;
    public UILabel nowValName;
    public UILabel price;
    public UILabel desc;
    public UILabel valName;
    public UISlider slider;
    public UILabel sliderLabel;
    public bool fontRed;
    public bool first;

    public void Clear(){
        icon = null;
        equipmentName = null;
        stateValue = null;
        quality = null;
        nowLevel = null;
        nowVal = null;
        nowValName = null;
        price = null;
        desc = null;
        valName = null;
        slider = null;
        sliderLabel = null;
    }

    public void Init()
    {
        GameEquipmentCtrl g = GameEquipment.Instance.dic[equipmentId];

        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadEquip(g.icon);


        equipmentName.text = g.name;
        // teamIndex -1 means the item is in no team. Otherwise the owning card's name from
        // GameTeam is shown.
        if (g.teamIndex != -1)
        {
            stateValue.enabled = true;
            stateValue.text = GameTeam.Instance.teams[g.teamIndex].card.data.name;
        }
        else
        {
            stateValue.enabled = false;
        }
        // Qualities past CHENG match no case and keep whatever quality text the label already
        // held.
        switch (g.quality)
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
        }

        // Level and current value are shown as plain numbers. The stat's name goes into valName
        // further down.
        nowLevel.text = g.level.ToString();
        nowVal.text = g.NowValue.ToString();


        // The price comes from ClientStrengthData, looked up by both quality and level, so a
        // change in either changes the price.
        price.text = ClientStrengthData.Instance.GetPrices(g.quality, g.level).ToString();

        // Both branches set the slider to full and show 100%, whatever the level.
        if (g.level < 15)
        {
            slider.sliderValue = 1f;
            sliderLabel.text = "100%";
        }
        else
        {
            slider.sliderValue =  1f;
            sliderLabel.text = "100%";
        }

        // Five stat types set valName; any other type leaves its earlier text.
        switch(g.type){

            case EquipmentType.Attack:
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_4);
                break;

            case EquipmentType.HP:
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_5);
                break;

            case EquipmentType.Pt:
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_12);
                break;

            case EquipmentType.MDef:
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_14);
                break;

            case EquipmentType.PDef:
                valName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_13);
                break;

        }

        desc.text = g.desc;
    }



    // 设定 装备 数据 ID
    public void SetEquipmentId(string _equipmentId)
    {
        // Only stores the id; nothing is redrawn until Init runs.
        equipmentId = _equipmentId;
    }




}
