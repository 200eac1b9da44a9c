/*
 * Fills the detail panel for one card, which the caller assigns to card before calling Init. With
 * no card, every stat label reads ??? and the sprites, luck labels and collider are turned off,
 * and any earlier model and effect are destroyed. With a card, Init computes fight data and fills
 * in the stats, quality, star bars and experience bar. It then replaces the effect prefab and the
 * pet model under the panel. Clear only drops references.
 */
using UnityEngine;

public class GameUI_Ctrl_TeamMainPet : MonoBehaviour
{

    public GameCardCtrl card;
    public GameObject petModelRoot;
    public GameObject petModel;
    public GameObject magicModel;
    public UILabel attack;
    public UILabel def;
    public UILabel str;
    public UILabel ini;
    public UILabel aft;
    public UILabel[] luckys;
    public UILabel petName;
    public UILabel petFight;
    public UITexture changeFont;
    public UILabel level;
    public UILabel duan;
    public UILabel stage;
    public UILabel quailty;
    public UISprite nature;
    public UISprite attackType;
    public UISlider expSlider;
    public UILabel exp;
    public UISprite quBG;
    public UISprite star;
    public UISprite maxStar;
    public GameObject model;
    public GameObject modelRoot;

    public void Init()
    {
        if (card == null)
        {
            changeFont.gameObject.SetActive(true);
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
            if (model != null)
            {
                Object.Destroy(model);
            }
            if (magicModel != null)
            {
                Object.Destroy(magicModel);
            }
            attack.text = "???";
            def.text = "???";
            str.text = "???";
            ini.text = "???";
            aft.text = "???";
            petName.text = "???";
            level.text = "???";
            stage.text = "???";
            duan.text = "???";
            quailty.text = "???";
            petFight.text = "???";
            nature.enabled = false;
            attackType.enabled = false;
            star.enabled = false;
            maxStar.enabled = false;
            quBG.enabled = false;
            foreach (UILabel label in luckys)
            {
                label.enabled = false;
            }
        }
        else
        {
            changeFont.gameObject.SetActive(false);
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
            // InitFightData has to run before any Card value or fight point is read.
            card.InitFightData();
            attack.text = (card.CardAttackVal).ToString();
            def.text = (card.CardHPVal).ToString();
            petFight.text = (card.CardAllFightPoint).ToString();
            int[] val = card.GetLuckyVal();
            // Strength, intelligence and artifice each add the partner bonus held by card.fighter.
            str.text = (card.CardStr + card.fighter.partnerAddStrength).ToString();
            ini.text = (card.CardIni + card.fighter.partnerAddIntelligence).ToString();
            aft.text = (card.CardAft + card.fighter.partnerAddArtifice).ToString();
            petName.text = card.data.name;
            petName.color = GameTools.GetSkillColor(card.quality);
            quailty.text = GameTools.GetQualityFont(card.quality);
            level.text = card.level.ToString();
            stage.text = "+" + card.stage.ToString();
            // Example: level 12 with baseStar 1 gives floor(4.8) + 1 = 5.
            duan.text = (Mathf.FloorToInt(card.level * 0.4f) + card.baseStar).ToString();
            star.enabled = true;
            // The star sprite is 60 units wide per star, so 3 stars scale to 180.
            star.gameObject.transform.localScale = new Vector3(60 * card.data.tinySpot, 60, 1);
            if (card.CanEvolution)
            {
                int maxstar = card.GetmaxStar();
                // When evolving can raise the star count, the black maxStar bar is drawn 60 wide
                // per reachable star, and the filled bar shifts left by half the width difference.
                // Example: 3 stars out of a possible 5 give a 300-wide bar, an offset of 2, and
                // the filled bar at x = -60.
                if (maxstar != card.data.tinySpot)
                {
                    maxStar.gameObject.transform.localScale = new Vector3(60 * maxstar, 60, 1);
                    int offset = maxstar - card.data.tinySpot;
                    star.gameObject.transform.localPosition = new Vector3(-60f * offset / 2, 0, 0);
                    maxStar.enabled = true;
                    maxStar.color = Color.black;
                }
                else
                {
                    // The bar is moved back to the center because an earlier Init may have shifted
                    // it.
                    maxStar.enabled = false;
                    star.gameObject.transform.localPosition = Vector3.zero;
                }
                
            }
            else
            {
                maxStar.enabled = false;
                star.gameObject.transform.localPosition = Vector3.zero;
            }
            quBG.enabled = true;
            quBG.spriteName = "QualityBG_" + ((int)(card.quality)).ToString();
            nature.enabled = true;
            nature.spriteName = card.data.nature.ToString();
            attackType.enabled = true;
            // Attack type 0 shows AttackType1, and every other value shows AttackType0.
            if (card.data.attackType == 0)
            {
                attackType.spriteName = "AttackType1";
            }
            else
            {
                attackType.spriteName = "AttackType0";
            }

            
            exp.text = card.NowExp + "/" + card.MaxExp;
            // Example: 30 of 120 gives 0.25. A ratio of 0 is raised to 0.01. If MaxExp is 0, the
            // float division gives NaN or infinity instead of throwing.
            expSlider.sliderValue = (float)card.NowExp / (float)card.MaxExp;
            quBG.color = GameTools.GetQualityBGColor(card.quality);
            if (expSlider.sliderValue == 0)
            {
                expSlider.sliderValue = 0.01f;
            }
            // Each luck entry gets one label. Extra labels are disabled, and lucks beyond the
            // number of labels are not shown.
            for (int i = 0; i < luckys.Length; i++)
            {
                if (i < card.lucks.Length)
                {
                    luckys[i].enabled = true;
                    luckys[i].text = card.lucks[i].showLuckyName;
                }
                else
                {
                    luckys[i].enabled = false;
                }
            }
            // The old effect and model are destroyed before they are replaced, so calling Init
            // again still leaves only one of each.
            if (magicModel != null)
            {
                Object.Destroy(magicModel);
            }
            // The prefab is chosen by card.data.quality.
            magicModel = (GameObject)Object.Instantiate(Resources.Load("GameUIPrefab/Magic/Magic" + card.data.quality));
            magicModel.transform.parent = this.gameObject.transform;
            magicModel.transform.localPosition = new Vector3(0, 33, 0);
            magicModel.transform.localRotation = Quaternion.identity;
            // After the identity reset, this tilts the effect 70 degrees around its local x axis.
            magicModel.transform.Rotate(70, 0, 0);
            magicModel.transform.localScale = new Vector3(1, 1, 1);

            if (model != null)
            {
                Object.Destroy(model);
            }
            model = HxSingleton<HxIO>.Ins.LoadPet(card.data.model);
            // Setting transform.parent keeps the world transform, which changes localScale. The
            // loaded scale is saved here and put back after reparenting.
            Vector3 scale = new Vector3(model.transform.localScale.x, model.transform.localScale.y, model.transform.localScale.z);
            model.transform.parent = modelRoot.transform;
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;
            model.transform.localScale = scale;
            Transform[] objs = model.GetComponentsInChildren<Transform>();
            foreach (Transform t in objs)
            {
                // Every child transform is moved to layer 13.
                t.gameObject.layer = 13;
            }
        }
    }

    /// <summary>
    /// Leaves card, model, modelRoot and luckys set.
    /// </summary>
    public void Clear()
    {
        petModelRoot = null;
        petModel = null;
        magicModel = null;
        changeFont = null;
        nature = null;
        attackType = null;
        expSlider = null;
        quBG = null;
        star = null;
        maxStar = null;
        attack = null;
        def = null;
        str = null;
        ini = null;
        aft = null;
        petName = null;
        petFight = null;
        level = null;
        stage = null;
        duan = null;
        quailty = null;
        exp = null;
    }
}
