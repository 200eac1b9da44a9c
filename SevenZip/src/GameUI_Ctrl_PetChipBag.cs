/*
 * Fills one fragment row from the static card data in ClientCardData for petId and from the owned
 * fragment record in GameCards.Instance.chipDic. It sets name, nature, quality sprites, name
 * colour, star width, icon and quality text, and shows the owned/needed count, with the summon
 * button shown once enough fragments are owned.
 */
using UnityEngine;

/// <summary>
/// 宠物背包的显示单元
/// </summary>
public class GameUI_Ctrl_PetChipBag : MonoBehaviour
{
    /// <summary>
    /// 宠物名称
    /// </summary>
    public UILabel petName;
    /// <summary>
    /// 个数
    /// </summary>
    public UILabel count;
    /// <summary>
    /// 背包中序号
    /// </summary>
    public int index;
    /// <summary>
    /// 游戏宠物序号
    /// </summary>
    public int baseIndex;
    /// <summary>
    /// 宠物Id
    /// </summary>
    public string petId;
    /// <summary>
    /// 品质
    /// </summary>
    public UISprite petQuality;
    /// <summary>
    /// 属性
    /// </summary>
    public UISprite petNature;
    /// <summary>
    /// 宠物头像
    /// </summary>
    public UITexture icon;
    /// <summary>
    /// 品质视图
    /// </summary>
    public UISprite star;
    public UISprite quBG;
    /// <summary>
    /// 召唤按钮
    /// </summary>
    public GameObject btn;

    public UILabel quality;
    /// <summary>
    /// 清除引用
    /// </summary>
    public void Clear()
    {
        petName = null;
        count = null;
        petQuality = null;
        petNature = null;
        icon = null;
        star = null;
        quBG = null;
        btn = null;   
    }
    /// <summary>
    /// 初始化单元
    /// </summary>
    public void Init()
    {
        ClientCardCtrl card = ClientCardData.Instance.dic[petId];
        petName.text = card.name;
        petNature.spriteName = card.nature+"";
        petQuality.spriteName = "Quality_" + card.quality;
        // Background and quality sprites are chosen by the numeric quality, e.g. QualityBG_3 for
        // quality 3.
        quBG.spriteName = "QualityBG_" + card.quality;
        petName.color = GameTools.GetSkillColor((QuType)(card.quality));
        // The strip is 60 units wide per star, so tinySpot 4 gives 240.
        star.gameObject.transform.localScale = new Vector3(60 * ClientCardData.Instance.GetClientCardCtrl(petId).tinySpot, 60, 1);
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(card.icon);

        //更新内容
        string total = ClientCardData.Instance.dic[petId].Chip;
        string temp = GameCards.Instance.chipDic[petId].Count;
        // Example: 12 owned of 10 needed shows 12/10 and the button appears; 8 of 10 hides it.
        count.text = temp + "/" + total;
        if (GameCards.Instance.chipDic[petId].count >= ClientCardData.Instance.dic[petId].chip)
        {
            btn.SetActive(true);
        }
        else
        {
            btn.SetActive(false);
        }
        quality.text = GameTools.GetQualityFont((QuType)(card.quality));
    }
}
