/*
 * Cultivation panel without paging. InitData marks the chosen cultivate type, shows its level with
 * the current and next values, and starts two coroutines that fill the pet and skill cells from
 * the first card or skill onward. The cells update GameCultivate.Instance on click and report
 * drags back through Ins.Compare. Release calls each cell's Release in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_CultivateManagerNew : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; GameUI_Ctrl_CultivateItem.OnDrag calls through it.
    /// </summary>
    public static GameUI_Ctrl_CultivateManagerNew Ins;

    //能量光效按钮组
    public GameObject[] cultivateTypeObjs;

    public UILabel cultivateLevelLabel;
    public UILabel cultivateCurValLabel;
    public UILabel cultivateNextValLabel;

    /// <summary>
    /// 精灵物品数组
    /// </summary>
    public GameUI_Ctrl_CultivateItem[] petItems;

    /// <summary>
    /// 技能物品数组
    /// </summary>
    public GameUI_Ctrl_CultivateItem[] skillItems;

    #region 释放资源
    public void Release()
    {
        for (int i = 0; i < petItems.Length; i++)
        {
            petItems[i].Release();
        }
        for (int i = 0; i < skillItems.Length; i++)
        {
            skillItems[i].Release();
        }
    }
    #endregion

    void Awake()
    {
        Ins = this;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitData(CultivateType type)
    {
        for (int i = 0; i < cultivateTypeObjs.Length; i++)
        {
            // The object at the type's enum value is hidden and every other one is shown, so
            // cultivateTypeObjs must follow CultivateType's order.
            if (i == (int)type)
            {
                cultivateTypeObjs[i].SetActive(false);
            }
            else
            {
                cultivateTypeObjs[i].SetActive(true);
            }
        }

        // Expects datas to hold an entry for type; level 3 shows the values for 3 and 4.
        int level = GameCultivate.Instance.datas[type].level;
        cultivateLevelLabel.text = level.ToString();
        cultivateCurValLabel.text = ClientCultivate.Ins.GetCultivateVal(level).ToString();
        cultivateNextValLabel.text = ClientCultivate.Ins.GetCultivateVal(level + 1).ToString();

        // The two coroutines run side by side, interleaving their cell updates frame by frame.
        StartCoroutine(InitPets());
        StartCoroutine(InitSkills());
    }

    private IEnumerator InitPets()
    {
        List<GameCardCtrl> cards = GetAllCards();
        for (int i = 0; i < petItems.Length; i++)
        {
            GameUI_Ctrl_CultivateItem item = petItems[i];
            // There is no paging: cell i shows card i, and cards past the last cell get no cell.
            if (i < cards.Count)
            {
                GameCardCtrl ctrl = cards[i];
                item.gameObject.SetActive(true);
                SetOnePetItem(item, ctrl, i);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
            // Yields after cells 0, 5, 10 and so on, so the first frame fills one cell and each
            // later frame fills five.
            if (i % 5 == 0)
            {
                yield return 1;
            }
        }
        yield return 1;
    }

    private IEnumerator InitSkills()
    {
        List<GameSkillCtrl> skills = GetAllSkills();
        for (int i = 0; i < skillItems.Length; i++)
        {
            GameUI_Ctrl_CultivateItem item = skillItems[i];
            if (i < skills.Count)
            {
                GameSkillCtrl skill = skills[i];
                SetOneSkillItem(item, skill, i);
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }

            if (i % 5 == 0)
            {
                yield return 1;
            }
        }
        yield return 1;
    }

    public void SetOnePetItem(GameUI_Ctrl_CultivateItem item, GameCardCtrl ctrl, int index)
    {
        // GameUI_Ctrl_CultivateManager.InitPets also writes leveOrCountLabel; this method leaves
        // it as it was.
        item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ctrl.data.icon);
        // nameLabel receives the card's star count.
        item.nameLabel.text = ctrl.star.ToString();
        item.id = ctrl.id;
        item.clicked = false;
        item.selectSprite.gameObject.SetActive(false);
        item.type = ConsumeType.Pet;
        // Pet exp is always read from the card point table, whatever the current consumeType.
        int exp = ClientPracticeData.Instance.practiceLevel.card_point[ctrl.data.quality - 1];
        item.exp = exp;
        item.qualitySprite.spriteName = "Quality_" + ctrl.data.quality;
    }

    public void SetOneSkillItem(GameUI_Ctrl_CultivateItem item, GameSkillCtrl skill, int index)
    {
        item.nameLabel.text = skill.name;
        item.leveOrCountLabel.text = "LV." + skill.level.ToString();
        item.clicked = false;
        item.skillId = skill.skillid;
        item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(skill.icon);
        item.selectSprite.gameObject.SetActive(false);
        item.type = ConsumeType.Skill;
        int quality = GetQuality(skill.skillid);
        // GetExp picks its table from the shared consumeType rather than from the skill, so while
        // consumeType is Pet this reads card_point.
        int exp = GetExp(quality);
        item.exp = exp;
        item.id = skill.id;
        item.quality = (int)skill.quality;
    }

    /////获取当前基础池的中所有可用卡牌
    public List<GameCardCtrl> GetAllCards()
    {
        List<GameCardCtrl> list = new List<GameCardCtrl>();

        List<GameCardCtrl> noInList = new List<GameCardCtrl>(); //已出战即将历练的卡牌集合
        foreach (var item in GameEducate.Instance.ctrls)
        {
            if (item != null)
            {
                GameCardCtrl card = item.card;
                if (card != null)
                {
                    if (!noInList.Contains(card))
                    {
                        noInList.Add(card);
                    }
                }
            }
        }
        foreach (var item in GameTeam.Instance.teams)
        {
            if (item != null)
            {
                if (item.card != null)
                {
                    if (!noInList.Contains(item.card))
                    {
                        noInList.Add(item.card);
                    }
                }
            }
        }

        // Applies the same exclusion as GameUI_Ctrl_CultivateManager.GetAllCards: cards placed in
        // educate slots or in teams are left out.
        foreach (var item in GameCards.Instance.dic)
        {
            if (!noInList.Contains(item.Value))
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    //获取当前整个集合的中的所有碎片集合
    public List<GameCardChipCtrl> GetAllPetBlock()
    {
        // Copies every chip in chipDic, including chips with a count of zero.
        List<GameCardChipCtrl> list = new List<GameCardChipCtrl>();
        foreach (var item in GameCards.Instance.chipDic)
        {
            list.Add(item.Value);
        }
        return list;
    }

    //获取当前整个集合的中的所有技能集合
    public List<GameSkillCtrl> GetAllSkills()
    {
        List<GameSkillCtrl> list = new List<GameSkillCtrl>();

        return list;
    }

    public int GetExp(int quality)
    {
        switch (GameCultivate.Instance.consumeType)
        {
            case ConsumeType.Pet:
            case ConsumeType.PetBlock:
                // quality counts from 1: quality 1 reads index 0, and 0 throws; other consume
                // types give 0.
                return ClientPracticeData.Instance.practiceLevel.card_point[quality - 1];
            case ConsumeType.Skill:
            case ConsumeType.SkillBlock:
                return ClientPracticeData.Instance.practiceLevel.skill_point[quality - 1];
        }
        return 0;
    }

    private int GetQuality(string id)
    {
        // Expects the skill id to be present in ClientSkillData.Instance.dic.
        return ClientSkillData.Instance.dic[id].quality;
    }

    public void CancelCultivate()
    {

    }

    public void ConfirmCultivate()
    {

    }

    public void Compare(float deltaY, ConsumeType type)
    {
    }
}
