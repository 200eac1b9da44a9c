/*
 * Runs the cultivation panel with four practice tabs, a paged grid of pet or skill cells, the
 * level and progress readout, and the call that submits the chosen items. All selection state
 * lives in GameCultivate.Instance. ShowPet or ShowSkill sets consumeType and fills the grid,
 * ClickTabDetail sets practiceType, and paging moves tempPage. Clicked cells add to the del
 * collections and tempAddExp, and Submit turns the collection for the current consumeType into
 * CultivateCtrl entries. RefreshPropertyInfo redraws the readout after each change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_CultivateManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the cells and GameUI_Ctrl_Cultivate reach this panel through it.
    /// </summary>
    public static GameUI_Ctrl_CultivateManager instance;

    //能量光效按钮组
    public UISprite[] tabNotClickBgSprites;
    public UISprite[] tabClickBgSprites;
    public GameObject[] tabClickFontObjs;
    public GameObject[] tabNotClickFontObjs;

    public UISprite panelBgSprites;

    public UILabel nowExpLabel;
    public UILabel nextExpLabel;
    public UILabel nowLevelLabel;
    public UILabel nextLevelLabel;
    public UILabel progressValueLabel;

    public GameObject nextPageObj;
    public GameObject prePageObj;

    public GameObject[] petItemObjs;
    public GameObject[] petBlockItemObjs;
    public GameObject[] skillItemObjs;
    public GameObject[] skillItemBlockObjs;

    public GameObject[] detailPanels;

    public UISlider nextLevelSlider;
    public UISlider curLevelSlider;

    /// <summary>
    /// Each tab has two depths: index i*2 for its selected sprite while another tab is active, and
    /// i*2+1 for its unselected sprite, so tab 1 uses 10 and 9. The active tab's selected sprite is
    /// raised to showDepth 15, above all of them.
    /// </summary>
    int[] depths = new int[] { 12, 11, 10, 9, 8, 7, 6, 5 };
    int showDepth = 15;

    /// <summary>
    /// Panel background sprite for each tab, indexed the same way as the tabs.
    /// </summary>
    string[] panelNames = new string[] { "hong", "lan", "lv", "huang" };

    string[] ids = new string[] { "C1111201402200221483227", "C1111201402200220393175", "C1111201402200220393176" };

    private string clickedName = string.Empty;
    private string notClickedName = string.Empty;

    void Awake()
    {
        instance = this;
    }

    #region 释放资源
    public void Release()
    {
        GameTools.ReleaseUI(tabNotClickBgSprites);
        GameTools.ReleaseUI(tabClickBgSprites);
        GameTools.ReleaseUI(tabClickFontObjs);
        GameTools.ReleaseUI(tabNotClickFontObjs);
        GameTools.ReleaseUI(petItemObjs);
        GameTools.ReleaseUI(petBlockItemObjs);
        GameTools.ReleaseUI(skillItemObjs);
        GameTools.ReleaseUI(skillItemBlockObjs);
        GameTools.ReleaseUI(detailPanels);
        panelBgSprites = null;
        nextLevelSlider = null;
        curLevelSlider = null;
    }
    #endregion    

    public void ShowPet()
    {
        // Only the tab visuals move to 0 here; practiceType keeps its value until ClickTabDetail
        // changes it.
        ChangeTabAndPanelBg(0);
        GameCultivate.Instance.ClearDatas();
        GameCultivate.Instance.consumeType = ConsumeType.Pet;
        // Detail panel 0 holds the pet grid, and panel 2, used by ShowSkill, holds the skill grid.
        ChangePanelContent(0);
        InitPet();
    }

    public void InitPet()
    {
        // The readout is redrawn at once, while the cells are filled by a coroutine over the
        // following frames.
        RefreshPropertyInfo();
        StartCoroutine(InitPets());
    }


    private IEnumerator InitPets()
    {
        List<GameCardCtrl> cards = GetAllCards();

        for (int i = 0; i < petItemObjs.Length; i++)
        {
            GameObject obj = petItemObjs[i];
            // tempPage counts from 1: with 8 cells on page 2, cell 0 shows card 8 and cell 7 shows
            // card 15. Cells past the last card are hidden.
            int index = i + (GameCultivate.Instance.tempPage - 1) * petItemObjs.Length;
            if (index < cards.Count)
            {
                GameCardCtrl ctrl = cards[index];
                GameUI_Ctrl_CultivateItem item = obj.GetComponent<GameUI_Ctrl_CultivateItem>();
                item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ctrl.data.icon);
                item.nameLabel.text = ctrl.star.ToString();
                item.leveOrCountLabel.text = "LV." + ctrl.level.ToString();
                item.id = ctrl.id;
                item.clicked = false;
                item.selectSprite.gameObject.SetActive(false);
                item.type = ConsumeType.Pet;
                // GetExp follows consumeType, which ShowPet has set to Pet, so the card point
                // table is used.
                int exp = GetExp(ctrl.data.quality);
                item.exp = exp;
                SetCardBg((eCardNature)ctrl.data.nature, (QuType)ctrl.data.quality, item);
                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
            // Yielding once per cell spreads icon loading over frames, and the page buttons update
            // only after the last cell.
            yield return 1;
        }
        ShowPreOrNextButton(petItemObjs.Length, cards.Count);
        yield return 1;
    }



    public void SetCardBg(eCardNature nature, QuType qualityType, GameUI_Ctrl_CultivateItem item)
    {
        // A quality of 3 gives the sprite "Quality_3".
        item.qualitySprite.spriteName = "Quality_" + (int)qualityType;
    }

    public void ShowSkill()
    {
        ChangeTabAndPanelBg(0);
        GameCultivate.Instance.ClearDatas();
        GameCultivate.Instance.consumeType = ConsumeType.Skill;
        ChangePanelContent(2);
        InitSkill();
    }

    public void InitSkill()
    {
        RefreshPropertyInfo();
        // Unlike the pet cells, skill cells are filled within one frame.
        List<GameSkillCtrl> skills = GetAllSkills();

        for (int i = 0; i < skillItemObjs.Length; i++)
        {
            GameObject obj = skillItemObjs[i];
            int index = i + (GameCultivate.Instance.tempPage - 1) * skillItemObjs.Length;
            if (index < skills.Count)
            {
                GameSkillCtrl ctrl = skills[index];
                GameUI_Ctrl_CultivateItem item = obj.GetComponent<GameUI_Ctrl_CultivateItem>();
                item.nameLabel.text = ctrl.name;
                item.leveOrCountLabel.text = "LV." + ctrl.level.ToString();
                item.clicked = false;
                item.skillId = ctrl.skillid;
                item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadSkill(ctrl.icon);
                item.selectSprite.gameObject.SetActive(false);
                item.type = ConsumeType.Skill;
                // Exp uses the quality looked up by skillid in ClientSkillData, while item.quality
                // stores the skill's own quality field.
                int quality = GetQuality(ctrl.skillid);
                int exp = GetExp(quality);
                item.exp = exp;
                item.id = ctrl.id;
                item.quality = (int)ctrl.quality;

                obj.SetActive(true);
            }
            else
            {
                obj.SetActive(false);
            }
        }
        ShowPreOrNextButton(skillItemObjs.Length, skills.Count);
    }

    private int GetQuality(string id)
    {
        return ClientSkillData.Instance.dic[id].quality;
    }

    //获取当前基础池的中所有可用卡牌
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
        // Cards in any non-empty team slot are added to the exclusion list as well.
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

        // Returns every owned card missing from the exclusion list, in the dictionary's
        // enumeration order; each Contains on a List is a linear scan.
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

    public void RefreshPropertyInfo()
    {
        int level = ClientPracticeData.Instance.GetLevel();
        int tempLevel = ClientPracticeData.Instance.GetTempLevel();
        // The bar's maximum comes from the pending level, not the current one.
        int total = ClientPracticeData.Instance.GetPracticeMaxValue(tempLevel);
        int nowValue = ClientPracticeData.Instance.GetShowExp(level, tempLevel);

        string str = string.Empty;

        // Any other practiceType leaves str empty, so the labels show just the value.
        switch (GameCultivate.Instance.practiceType)
        {
            case PracticeType.Critical:
                str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_15) + ":+";
                break;
            case PracticeType.Tenacity:
                str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_16) + ":+";
                break;
            case PracticeType.Block:
                str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_19) + ":+";
                break;
            case PracticeType.Wreck:
                str = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20) + ":+";
                break;
        }

        nowExpLabel.text = "Current:" + str + ClientPracticeData.Instance.GetPracticePropertyInfo(level, GameCultivate.Instance.practiceType);
        nextExpLabel.text = "Next:" + str + ClientPracticeData.Instance.GetPracticePropertyInfo(tempLevel, GameCultivate.Instance.practiceType);
        nowLevelLabel.text = "Current Level:" + level;
        nextLevelLabel.text = "Next Level:" + tempLevel;

        // This is float division, so a zero total gives infinity or NaN instead of an exception;
        // for example, 30 of 120 sets the bar to 0.25.
        float per = nowValue * 1.0f / total;
        nextLevelSlider.sliderValue = per;
        progressValueLabel.text = nowValue + "/" + total;

        // The second bar appears only when the pending exp reaches exactly one level up: level 4
        // with tempLevel 5 shows it, while tempLevel 4 or 6 hides it. It shows the current exp
        // against the same total.
        if ((level + 1) == tempLevel)
        {
            curLevelSlider.gameObject.SetActive(true);
            float curPer = ClientPracticeData.Instance.GetExp() * 1.0f / total;
            curLevelSlider.sliderValue = curPer;
        }
        else
        {
            curLevelSlider.gameObject.SetActive(false);
        }
    }

    public void ClickTab(GameObject obj)
    {
        // The digit at character index 6 of the tab's name picks the tab, as in
        // GameUI_Ctrl_Cultivate.ChooseCultivate.
        int index = int.Parse(obj.name.Substring(6, 1));
        ClickTabDetail(index);
    }

    public void ClickTabDetail(int index)
    {
        // An index outside 0–3 keeps the old practiceType, and ChangeTabAndPanelBg then shows
        // every tab as unselected.
        switch (index)
        {
            case 0:
                GameCultivate.Instance.practiceType = PracticeType.Critical;
                break;
            case 1:
                GameCultivate.Instance.practiceType = PracticeType.Tenacity;
                break;
            case 2:
                GameCultivate.Instance.practiceType = PracticeType.Block;
                break;
            case 3:
                GameCultivate.Instance.practiceType = PracticeType.Wreck;
                break;
        }
        // ClearDatas runs on every tab switch, before the grid is rebuilt.
        GameCultivate.Instance.ClearDatas();

        //背景状态变化
        ChangeTabAndPanelBg(index);
        ShowDetailPanel();
    }

    public void Submit()
    {
        // Whole pets and skills are sent with count 0, while chip entries carry their chosen
        // count, so {A: 2} becomes one entry with id A and count 2. An empty selection sends an
        // empty list.
        List<CultivateCtrl> ctrls = new List<CultivateCtrl>();
        switch (GameCultivate.Instance.consumeType)
        {
            case ConsumeType.Pet:
                foreach (var item in GameCultivate.Instance.delPetCards)
                {
                    CultivateCtrl ctrl = new CultivateCtrl();
                    ctrl.id = item.id;
                    ctrl.count = 0;
                    ctrls.Add(ctrl);
                }
                break;
            case ConsumeType.PetBlock:
                foreach (var item in GameCultivate.Instance.delPetBlockCards)
                {
                    CultivateCtrl ctrl = new CultivateCtrl();
                    ctrl.id = item.Key;
                    ctrl.count = item.Value;
                    ctrls.Add(ctrl);
                }
                break;
            case ConsumeType.Skill:
                foreach (var item in GameCultivate.Instance.delSkills)
                {
                    CultivateCtrl ctrl = new CultivateCtrl();
                    ctrl.id = item.id;
                    ctrl.count = 0;
                    ctrls.Add(ctrl);
                }
                break;
            case ConsumeType.SkillBlock:
                foreach (var item in GameCultivate.Instance.delSkillBlocks)
                {
                    CultivateCtrl ctrl = new CultivateCtrl();
                    ctrl.id = item.Key;
                    ctrl.count = item.Value;
                    ctrls.Add(ctrl);
                }
                break;
        }
        ServerCultivate.Instance.Cultivate(GameCultivate.Instance.practiceType, GameCultivate.Instance.consumeType, ctrls);
    }

    public int GetExp(int quality)
    {
        // quality counts from 1: quality 1 reads index 0, and 0 or a value past the end of the
        // table throws. The table is chosen by consumeType, not by the caller's item kind, and an
        // unhandled type gives 0.
        switch (GameCultivate.Instance.consumeType)
        {
            case ConsumeType.Pet:
            case ConsumeType.PetBlock:
                return ClientPracticeData.Instance.practiceLevel.card_point[quality - 1];
            case ConsumeType.Skill:
            case ConsumeType.SkillBlock:
                return ClientPracticeData.Instance.practiceLevel.skill_point[quality - 1];
        }
        return 0;
    }


    private void ShowPreOrNextButton(int objCount, int dataCount)
    {
        // The previous button shows from page 2 on. The next button shows while the cells of the
        // pages so far cover less than the data: with 8 cells and 20 cards it shows on pages 1 and
        // 2 (8 and 16 are below 20) but not on page 3 (24).
        if (GameCultivate.Instance.tempPage <= 1)
        {
            prePageObj.SetActive(false);
        }
        else if (GameCultivate.Instance.tempPage > 1)
        {
            prePageObj.SetActive(true);
        }

        if (GameCultivate.Instance.tempPage * objCount < dataCount)
        {
            nextPageObj.SetActive(true);
        }
        else
        {
            nextPageObj.SetActive(false);
        }
    }

    public void ChangeTabAndPanelBg(int index)
    {
        // The loop is fixed at four, so each tab array needs four entries and depths needs eight.
        for (int i = 0; i < 4; i++)
        {
            if (i == index)
            {
                tabClickBgSprites[i].depth = showDepth;
                tabClickBgSprites[i].gameObject.SetActive(true);

                tabNotClickBgSprites[i].gameObject.SetActive(false);
                tabNotClickBgSprites[i].depth = depths[i * 2 + 1];

                panelBgSprites.spriteName = panelNames[i];

                tabClickFontObjs[i].SetActive(true);
                tabNotClickFontObjs[i].SetActive(false);
            }
            else
            {
                tabClickBgSprites[i].depth = depths[i * 2];
                tabClickBgSprites[i].gameObject.SetActive(false);

                tabNotClickBgSprites[i].depth = depths[i * 2 + 1];
                tabNotClickBgSprites[i].gameObject.SetActive(true);

                tabClickFontObjs[i].SetActive(false);
                tabNotClickFontObjs[i].SetActive(true);
            }
        }
    }

    public void ShowNextPage()
    {
        // tempPage is not bounded here; only ShowPreOrNextButton hiding the buttons at the ends
        // limits it.
        GameCultivate.Instance.tempPage++;
        ShowDetailPanel();
    }

    public void ShowPrePage()
    {
        GameCultivate.Instance.tempPage--;
        ShowDetailPanel();
    }

    private void ShowDetailPanel()
    {
        // Chip types refill nothing, so paging or a tab change leaves their grid as it was.
        switch (GameCultivate.Instance.consumeType)
        {
            case ConsumeType.Pet:
                InitPet();
                break;
            case ConsumeType.Skill:
                InitSkill();
                break;
        }
    }

    public void ChangePanelContent(int index)
    {
        // Only the panel at index is shown; an index outside the array hides them all.
        for (int i = 0; i < detailPanels.Length; i++)
        {
            if (i == index)
            {
                detailPanels[i].SetActive(true);
            }
            else
            {
                detailPanels[i].SetActive(false);
            }
        }
    }
}
