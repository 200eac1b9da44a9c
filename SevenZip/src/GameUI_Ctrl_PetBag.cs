/*
 * Fills one row of the pet bag from the game card whose id is stored in petId or passed to Reset.
 * Init and Reset both look the card up in GameCards.Instance.dic, call InitFightData before
 * reading fight values, then set name, level, stats, quality sprite, icon, name colour and team
 * and partner tags, and clear the selection mark. Init also shows stage as +stage, scales stars by
 * tinySpot and handles the inherit bag mode and the outline for the star count reachable by
 * evolution; Reset shows star and scales stars by quality.
 */
using UnityEngine;

/// <summary>
/// 宠物背包的显示单元
/// </summary>
public class GameUI_Ctrl_PetBag : MonoBehaviour
{
    /// <summary>
    /// 宠物名称
    /// </summary>
    public UILabel petName;
    /// <summary>
    /// 宠物等级
    /// </summary>
    public UILabel petLevel;
    /// <summary>
    /// 宠物阶级
    /// </summary>
    public UILabel petStage;
    /// <summary>
    /// 宠物生命
    /// </summary>
    public UILabel petHp;
    /// <summary>
    /// 宠物攻击
    /// </summary>
    public UILabel petAttack;
    /// <summary>
    /// 宠物出力
    /// </summary>
    public UILabel petStr;
    /// <summary>
    /// 宠物基础出力
    /// </summary>
    public UILabel petIni;
    /// <summary>
    /// 宠物总出力
    /// </summary>
    public UILabel petAft;
    /// <summary>
    /// 选择标记
    /// </summary>
    public UISprite chooseTag;
    /// <summary>
    /// 品阶
    /// </summary>
    public UISprite petStar;
    /// <summary>
    /// 未进化品阶
    /// </summary>
    public UISprite maxStar;
    /// <summary>
    /// 照片
    /// </summary>
    public GameObject photo;
    /// <summary>
    /// Quality frame; its sprite name is Quality_ followed by the quality enum's number.
    /// </summary>
    public UISprite cardQualiy;
    /// <summary>
    /// 宠物头像
    /// </summary>
    public UITexture icon;
    /// <summary>
    /// 背包中序号
    /// </summary>
    public int index;
    /// <summary>
    /// 游戏宠物序号
    /// </summary>
    public int baseIndex;
    /// <summary>
    /// 名字
    /// </summary>
    public string baseName;
    /// <summary>
    /// 宠物Id
    /// </summary>
    public string petId;
    /// <summary>
    /// 出战标记
    /// </summary>
    public UISprite teamTag;
    /// <summary>
    /// 伙伴标记
    /// </summary>
    public UISprite partnerTag;
    /// <summary>
    /// 传承标记
    /// </summary>
    public UITexture InheritTag;

    /// <summary>
    /// Nature icon; its sprite name is the card's nature number.
    /// </summary>
    public UISprite nature;
    /// <summary>
    /// 清除引用
    /// </summary>
    public void Clear()
    {
        // Nulls all eighteen widget references; Init and Reset read these, so neither can run
        // afterwards.
        petName = null;
        petLevel = null;
        petStage = null;
        petHp = null;
        petAttack = null;
        petStr = null;
        petIni = null;
        petAft = null;
        chooseTag = null;
        petStar = null;
        photo = null;
        cardQualiy = null;
        icon = null;
        teamTag = null;
        partnerTag = null;
        InheritTag = null;
        nature = null;
        maxStar = null;
    }
    /// <summary>
    /// 初始化单元
    /// </summary>
    public void Init()
    {
        // Throws KeyNotFoundException if petId is not in GameCards.Instance.dic.
        GameCardCtrl gameCard = GameCards.Instance.dic[petId];
        icon.name = gameCard.id;
        petName.text = gameCard.data.name;
        petLevel.text = gameCard.level.ToString();
        petStage.text = "+" + gameCard.stage;
        petHp.text = gameCard.data.hp + "";
        petAttack.text = gameCard.data.attack + "";
        // The star strip is 60 units wide per star, so tinySpot 3 gives an x scale of 180.
        petStar.gameObject.transform.localScale = new Vector3(60 * gameCard.data.tinySpot, 60, 1);
        nature.spriteName = gameCard.data.nature+"";

        // Fight values are computed here, so they must be read only after this call.
        gameCard.InitFightData();
        petStr.text = gameCard.CardAttackVal.ToString();
        petIni.text = gameCard.CardDefVal.ToString();
        petAft.text = gameCard.CardAllFightPoint.ToString();

        cardQualiy.spriteName = "Quality_" + ((int)(gameCard.quality));
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(gameCard.data.icon);
        icon.transform.localScale = new Vector3(90f, 90f, 90f);
        petName.color = GameTools.GetSkillColor(gameCard.quality);
        // Rows are reused, so a selection mark left from the previous card is cleared.
        CancelChooseTag();

        // In the inherit bag mode, team and partner tags are hidden and the inherit tag shows only
        // for cards GameCards reports as trained.
        if (GameUI_Con_Choose_Pet.bagType == PetBagType.INHERITMAIN)
        {
            teamTag.enabled = false;
            partnerTag.enabled = false;
            if (GameCards.Instance.IsHaveTrained(gameCard))
            {
                InheritTag.enabled = true;
            } else
            {
                InheritTag.enabled = false;
            }
        } else
        {
            // A teamIndex of -1 marks a card outside the team; the null checks let rows without
            // these tags work.
            if (gameCard.teamIndex != -1 && teamTag != null)
            {
                teamTag.enabled = true;
            }
            else if (teamTag != null)
            {
                teamTag.enabled = false;
            }
            if (GameCards.Instance.WasCompanion(gameCard.id) && partnerTag != null)
            {
                partnerTag.enabled = true;
            }
            else if (partnerTag != null)
            {
                partnerTag.enabled = false;
            }
        }
        // For cards that can evolve, a black strip at the maximum star count is shown when that
        // count differs from the current one; e.g. a maximum of 5 gives a width of 300.
        if (gameCard.CanEvolution)
        {
            int stage = gameCard.GetmaxStar();
            if (stage != gameCard.data.tinySpot)
            {
                maxStar.gameObject.transform.localScale = new Vector3(60 * stage, 60, 1);
                maxStar.enabled = true;
                maxStar.color = Color.black;
            }
            else
            {
                maxStar.enabled = false;
            }
        }
        else
        {
            maxStar.enabled = false;
        }
    }
    /// <summary>
    /// 上下滑动后会改变里面内容，故重新设置
    /// </summary>
    /// <param name="cardId"></param>
    public void Reset(string cardId)
    {
        GameCardCtrl gameCard = GameCards.Instance.dic[cardId];
        icon.name = gameCard.id;
        petName.text = gameCard.data.name;
        petLevel.text = gameCard.level.ToString();
        // Unlike Init, this shows the star value without a plus sign and scales the strip by
        // quality.
        petStage.text = gameCard.star.ToString();
        petHp.text = gameCard.data.hp + "";
        petAttack.text = gameCard.data.attack + "";
        petStar.gameObject.transform.localScale = new Vector3(60 * (int)(gameCard.quality), 60, 1);
        nature.spriteName = gameCard.data.nature+"";

        gameCard.InitFightData();
        petStr.text = gameCard.CardAttackVal.ToString();
        petIni.text = gameCard.CardDefVal.ToString();
        petAft.text = gameCard.CardAllFightPoint.ToString();

        cardQualiy.spriteName = "Quality_" + ((int)(gameCard.quality));
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(gameCard.data.icon);
        icon.transform.localScale = new Vector3(90f, 90f, 90f);
        petName.color = GameTools.GetSkillColor(gameCard.quality);
        CancelChooseTag();

        // Reset has no inherit-mode branch and leaves maxStar and InheritTag as they were.
        if (gameCard.teamIndex != -1 && teamTag != null)
        {
            teamTag.enabled = true;
        }
        else if (teamTag != null)
        {
            teamTag.enabled = false;
        }
        if (GameCards.Instance.WasCompanion(gameCard.id) && partnerTag != null)
        {
            partnerTag.enabled = true;
        }
        else if (partnerTag != null)
        {
            partnerTag.enabled = false;
        }
    }
    /// <summary>
    /// 显示选择标记
    /// </summary>
    public void AddChooseTag()
    {
        chooseTag.enabled = true;
    }
    /// <summary>
    /// 收回选择标记
    /// </summary>
    public void CancelChooseTag()
    {
        chooseTag.enabled = false;
    }
}
