/*
 * Shows one stone's upgrade preview and gathers the stones chosen to feed it. A static instance
 * set in Awake lets list rows add to choosenGameStones and tempAddExp, after which RefreshInfos
 * redraws the labels and bars from the summed exp. InitStones reaches the list manager through its
 * static instance, so that manager's Awake must already have run. Upgrade sends the chosen ids, or
 * shows a message when none are chosen.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_UpgradeStone : MonoBehaviour
{
    public static GameUI_Ctrl_UpgradeStone instance;
    public UILabel nameLabel, curLevelLabel, nextLevelLabel, curAttruLabel, nextAttruLabel;
    public UITexture iconTex;
    public UISlider sliderNow, sliderNext;
    public GameStoneCtrl stone;
    public List<GameStoneCtrl> choosenGameStones = new List<GameStoneCtrl>();
    public int tempAddExp;
    private GameUI_Ctrl_UpgradeStoneManager manager;

    private void Awake()
    {
        instance = this;
    }

    public void Release()
    {
        sliderNow = null;
        sliderNext = null;
        iconTex = null;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init(GameStoneCtrl stone)
    {
        this.stone = stone;
        tempAddExp = 0;
        InitInfos();
        InitStones(false);
    }

    public void InitInfos()
    {
        if (stone == null)
        {
            // With no stone given, it falls back to the stone keyed by the first entry of
            // allStonesIndexes.
            stone = GameStone.Instance.allStonesDic[GameStone.Instance.allStonesIndexes[0]];
        }
        iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(stone.icon);
        nameLabel.text = stone.name;
        nameLabel.color = GameTools.GetSkillColor(stone.quality);

        RefreshInfos();
    }

    public void RefreshInfos()
    {
        string attributeStr = ClientStoneData.Instance.GetAddAttributeInfo(stone.stoneId);

        int[] values = stone.GetCheckExp(tempAddExp);
        int curLevel = stone.level;
        // values[0] minus one is shown as the previewed level and values[1] as the exp held in it.
        // For example, level 4 with NowExp 30 of MaxExp 120, values {5, 60} and 120 needed at
        // level 4 gives bars of 0.25 and 0.5.
        int levelUp = values[0];
        curLevelLabel.text = curLevel.ToString();
        nextLevelLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10146) + (levelUp - 1).ToString();

        int curValue = ClientStoneData.Instance.GetAddAttributeValue(stone.stoneId, curLevel);
        int levelUpValue = ClientStoneData.Instance.GetAddAttributeValue(stone.stoneId, levelUp - 1);
        curAttruLabel.text = attributeStr + curValue;
        nextAttruLabel.text = attributeStr + levelUpValue.ToString();

        int oldExp = stone.NowExp;
        int maxExp = stone.MaxExp;
       
        int levelUpExp = values[1];
        int levelUpMaxExp = ClientStoneData.Instance.GetNeedExp(stone.stoneId, levelUp -1);
        float oldSlider = oldExp * 1.0f / maxExp;
        float levelUpSlider = levelUpExp * 1.0f / levelUpMaxExp;

        // The current bar is shown only while the preview stays on the stone's own level, and is
        // hidden once the added exp crosses a level.
        if (curLevel != levelUp - 1)
        {
            sliderNow.gameObject.SetActive(false);
        }
        else
        {
            sliderNow.gameObject.SetActive(true);
            sliderNow.sliderValue = oldSlider;
        }
        sliderNext.sliderValue = levelUpSlider;
    }

    public void InitStones(bool isAutoAdd)
    {
        // Clearing first lets each row's ShowTag re-add its stone and exp from zero as the list is
        // rebuilt.
        tempAddExp = 0;
        choosenGameStones.Clear();
        GameUI_Ctrl_UpgradeStoneManager.instance.InitStones(isAutoAdd);
    }

    public void AutoAdd()
    {
        InitStones(true);
    }

    public void Upgrade()
    {
        Dictionary<string, string> stoneDic = new Dictionary<string, string>();

        foreach (GameStoneCtrl ctrl in choosenGameStones)
        {
            // The id is the key, so a repeated id would throw; ShowTag's Contains check keeps each
            // stone in the list once.
            stoneDic.Add(ctrl.id, ctrl.id);
        }

        if (stoneDic.Keys.Count != 0)
        {
            GameStone.Instance.UpgradeStone(stone.id, stoneDic);
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_141));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }
}
