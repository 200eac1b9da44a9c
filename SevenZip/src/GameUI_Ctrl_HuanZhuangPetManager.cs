/*
 * Fills one card preview from GameCards.Instance.dic using petId: star, name, three stats, derived
 * attack, defense and total values, a frame sprite by quality, the model texture and up to four
 * luck names. petId must be set and present in the dictionary before Init runs.
 */
using UnityEngine;

/// <summary>
/// 卡牌换装预览界面中的单张卡牌的展示
/// </summary>
public class GameUI_Ctrl_HuanZhuangPetManager : MonoBehaviour {
	
    public string petId;

    public UILabel star;
    public UILabel name;
    public UILabel str;
    public UILabel ini;
    public UILabel aft;
    public UISprite kuang;
    public UITexture icon;
    public UILabel[] yuan;
    public UILabel att;
    public UILabel def;
    public UILabel all;






    public void Init()
    {
        GameCardCtrl pet = GameCards.Instance.dic[petId];
        this.star.text = pet.star.ToString();
        this.name.text = pet.data.name.ToString();
        this.str.text = pet.strength.ToString();
        this.ini.text = pet.intelligence.ToString();
        this.aft.text = pet.artifice.ToString();
        // Attack and defense are shown as strength and intelligence times 20, and the total as
        // strength times 100. For example, strength 15 shows 300 and 1500.
        this.att.text = (pet.strength * 20).ToString();
        this.def.text = (pet.intelligence * 20).ToString();
        this.all.text = (pet.strength * 100).ToString();
        // Qualities outside the five listed cases leave the frame sprite unchanged.
        switch (pet.quality)
        {
            case QuType.BAI:
                this.kuang.spriteName = "baise";
                break;
            case QuType.LV:
                this.kuang.spriteName = "lvse";
                break;
            case QuType.LAN:
                this.kuang.spriteName = "lanse";
                break;
            case QuType.ZI:
                this.kuang.spriteName = "zise";
                break;
            case QuType.CHENG:
                this.kuang.spriteName = "chengse";
                break;
        }
        this.icon.mainTexture = GameMonoTools.Instance.GetPetModelTexture(0,pet.data.model);
        int tempCount = pet.lucks.Length;
        // Exactly four luck labels are used, so yuan needs at least four entries. With 2 lucks,
        // labels 0 and 1 show names and labels 2 and 3 are disabled; lucks past the fourth are not
        // shown.
        for (int i = 0; i < 4; i++)
        {
            if (i <= tempCount - 1)
            {
                this.yuan[i].enabled = true;
                this.yuan[i].text = pet.lucks[i].showLuckyName;
            }
            else
            {
                this.yuan[i].enabled = false;
            }
        }
   
    }
}
