/*
 * Fills the pet panel for one member of another player's team from two sources: the server card in
 * team and the client card definition for the same cardId. It sets the attribute numbers, name and
 * quality, level, advance level and derived tier, the experience bar and the luck labels. It then
 * builds a magic-circle prefab and the 3D pet model. Init does nothing when team.card is null, so
 * earlier content stays on screen. Each call destroys the magic circle and model from the previous
 * call before instantiating new ones, so repeated calls replace models rather than stack them.
 */
using System;
using UnityEngine;


public class GameUI_Ctrl_OtherPlayerTeamPet : MonoBehaviour
{
    
    //队伍数据
    public ServerOtherPlayerTeamCtrl team;

    //模型根部
    public GameObject petModelRoot;
    //模型
    public GameObject petModel;
    //魔法阵模型
    public GameObject magicModel;
    //攻击型
    public UILabel attack;
    //防御型
    public UILabel def;
    //精力力
    public UILabel str;
    //智力
    public UILabel ini;
    //技巧
    public UILabel aft;
    //机缘
    public UILabel[] luckys;
    //宠物名称
    public UILabel petName;
    //宠物等级
    public UILabel level;
    //宠物阶段
    public UILabel stage;
    //宠物段数
    public UILabel duan;
    //宠物品质
    public UILabel quailty;
    //性格
    public UISprite nature;
    //攻击方式
    public UISprite attackType;
    //经验
    public UISlider expSlider;
    public UILabel exp;
    //品质背景
    public UISprite quBG;
    //补充星格力
    public UISprite star;

    public UILabel petFight;
    
    public void Init()
    {
        if (team.card != null)
        {
            str.text = team.card.strength.ToString();
            ini.text = team.card.intelligence.ToString();
            aft.text = team.card.artifice.ToString();
            ClientCardCtrl card = ClientCardData.Instance.GetClientCardCtrl(team.card.cardId);
            petName.text = card.name;
            petName.color = GameTools.GetSkillColor((QuType)card.quality);
            quailty.text = GameTools.GetQualityFont((QuType)card.quality);
            level.text = team.card.level.ToString();
            stage.text = "+" + team.card.advLevel.ToString();
            // Tier is 1 plus 40% of the level, rounded down; level 7 gives 1 + floor(2.8) = 3, and
            // level 10 gives 5.
            duan.text = (1 + Mathf.FloorToInt(team.card.level * 0.4f)).ToString();
            star.enabled = true;
            // The star sprite is stretched horizontally by 60 units per tinySpot; tinySpot 3 makes
            // it 180 wide by 60 high.
            star.gameObject.transform.localScale = new Vector3(60 * card.tinySpot, 60, 1);
            quBG.enabled = true;
            quBG.spriteName = "QualityBG_" + card.quality;
            nature.enabled = true;
            nature.spriteName = card.nature.ToString();
            attackType.enabled = true;
            attackType.spriteName = "AttackType" + card.attackType;
            // needExp is the card's exp minus GetAllExp for its quality and level, and allExp is
            // GetNeedExp for the same pair. For example, exp 150, GetAllExp 100 and GetNeedExp 200
            // give the label "50/200" and a slider of 0.25.
            int needExp = team.card.exp - ClientCardExp.Instance.GetAllExp((QuType)card.quality, team.card.level);
            int allExp = ClientCardExp.Instance.GetNeedExp((QuType)card.quality, team.card.level);
            exp.text = needExp.ToString() + "/" + allExp.ToString();
            expSlider.sliderValue = (float)needExp / (float)allExp;
            // A ratio of exactly zero is replaced by 0.01, so the slider never shows as fully
            // empty.
            if (expSlider.sliderValue == 0)
            {
                expSlider.sliderValue = 0.01f;
            }
            // Labels are filled in order from team.lucks, and labels past its count are hidden.
            // Fixed lucks are wrapped in an NGUI colour tag.
            for (int i = 0; i < luckys.Length; ++i)
            {
                if (i < team.lucks.Count)
                {
                    luckys[i].enabled = true;
                    luckys[i].text = team.lucks[i].luckName;
                    if (team.lucks[i].fix)
                    {
                        luckys[i].text = "[fcff00]" + team.lucks[i].luckName + "[-]";
                    }
                }
                else
                {
                    luckys[i].enabled = false;
                }
            }
            if (magicModel != null)
            {
                Destroy(magicModel);
            }
            // The prefab path is picked by quality; quality 4 loads "GameUIPrefab/Magic/Magic4".
            // It is parented to this panel, raised 33 units and tilted 70 degrees about X.
            magicModel = (GameObject)GameObject.Instantiate(Resources.Load("GameUIPrefab/Magic/Magic" + card.quality));
            magicModel.transform.parent = gameObject.transform;
            magicModel.transform.localPosition = new Vector3(0, 33, 0);
            magicModel.transform.localRotation = Quaternion.identity;
            magicModel.transform.Rotate(70, 0, 0);
            magicModel.transform.localScale = new Vector3(1, 1, 1);
            if (petModel != null)
            {
                Destroy(petModel);
            }
            // The model is placed under petModelRoot rather than under this panel, pushed 100
            // units along Z and scaled up 30 times.
            petModel = (GameObject)GameObject.Instantiate(HxSingleton<HxIO>.Ins.LoadPet(card.model));
            petModel.transform.parent = petModelRoot.transform;
            petModel.transform.localPosition = new Vector3(0, 0, 100);
            petModel.transform.localRotation = Quaternion.identity;
            petModel.transform.localScale = new Vector3(30, 30, 30);
            // GetComponentsInChildren includes the root transform, so the model root and every
            // descendant end up on layer 25.
            Transform[] childs = petModel.GetComponentsInChildren<Transform>();
            foreach (Transform child in childs)
            {
                child.gameObject.layer = 25;
            }
        }
    }
}
