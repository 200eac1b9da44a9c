/*
 * Tower rank panel. SetTab highlights one of four tabs, shows the player's own rank and score, and
 * loads that tab's list, sorted, into the base dynamic list, which calls SetOneItem for each row.
 * ShowTowerRank maps a tab button to a rank type and requests that data from GameUI_GameCopter.
 * ClickClose returns to the panel recorded in panelType. Update and LateUpdate drive the base
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GameUI_Ctrl_CopterRankManager : DynamicListManagerBase
{
    public UISprite[] tabBgSprites;
    public UISprite[] tabFontSprites;
    public UILabel selfRankPosLabel;
    public UILabel scoreLabel;

    private void Awake()
    {
        base.Awake();
    }

    public void Release()
    {
        GameTools.ReleaseUI(tabBgSprites);
        GameTools.ReleaseUI(tabFontSprites);
    }

    private void Start()
    {
    }

    private void Update()
    {
        DoUpdate();
    }


    public void SetTab(TowerRankType type)
    {
        int index = 0;
        // A type outside the four cases falls back to tab 0.
        switch (type)
        {
            case TowerRankType.ONE:
                index = 0;
                break;
            case TowerRankType.TWO:
                index = 1;
                break;
            case TowerRankType.THREE:
                index = 2;
                break;
            case TowerRankType.FOUR:
                index = 3;
                break;
        }
        // Both sprite arrays need four entries. The selected tab uses font sprite "i_0" and the
        // others use "i_1", so tab 2 selected gives "2_0".
        for (int i = 0; i < 4; i++)
        {
            if (i == index)
            {
                tabBgSprites[i].spriteName = "Ctrl_All_BiaoQian_Choose";
                tabBgSprites[i].transform.localScale = new Vector3(120, 65, 1);
                // Scale is the same in both branches, so selection shows only through the sprite
                // name and the higher depth.
                tabBgSprites[i].depth = 3;
                tabFontSprites[i].spriteName = i + "_0";
            }
            else
            {
                tabBgSprites[i].spriteName = "Ctrl_All_BiaoQian_Nor";
                tabBgSprites[i].transform.localScale = new Vector3(120, 65, 1);
                tabBgSprites[i].depth = 1;
                tabFontSprites[i].spriteName = i + "_1";
            }
        }

        selfRankPosLabel.text = GameCopter.Instance.selfRankPos.ToString();
        scoreLabel.text = GameCopter.Instance.tower.point.ToString();
        InitItems(type);
    }

    private void InitItems(TowerRankType type)
    {
        // The type must already be in towerRankDic, otherwise the lookup throws.
        TowerRankFeedBack ctrl = GameCopter.Instance.towerRankDic[type];
        // Higher floors rank first, with points breaking ties as long as points stay under 1000.
        // For example, floor 12 with 300 points (12300) ranks above floor 11 with 950 (11950). The
        // sorted list is written back into the stored feedback object.
        ctrl.towerRankList = ctrl.towerRankList.OrderByDescending(a => a.maxFloor * 1000 + a.maxFloorPoint).ToList();
        List<object> ctrls = new List<object>();
        foreach (var v in ctrl.towerRankList)
            ctrls.Add(v);
        InitData(ctrls, CameraState.Top, 0);
    }

    private void LateUpdate()
    {
        base.LateUpdate();
    }

    public override void SetOneItem(DynamicListItemBase itemObj, object dataCtrl, int index)
    {
        base.SetOneItem(itemObj, dataCtrl, index);
        GameUI_Ctrl_CopterRankItem item = (GameUI_Ctrl_CopterRankItem)itemObj;
        RankCtrl info = (RankCtrl)dataCtrl;
        item.nameLabel.text = info.name;
        item.levelLabel.text = info.level.ToString();
        item.keepInRankDaysLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10172) + info.day
            + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_38);
        item.layersLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10172) + info.day
            + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_38);
        item.layersLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10174) + info.maxFloor;
        item.scoreLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10157) + info.maxFloorPoint;

        // index is the 0-based position in the sorted list, so the first three rows get background
        // "1".
        if (index < 3)
        {
            item.bgSprite.spriteName = "1";
        }
        else
        {
            item.bgSprite.spriteName = "2";
        }

        // The top ten rows show sprites "RankNum1" to "RankNum10". From the eleventh row on, a
        // number label is shown instead, so index 10 shows "11".
        if (index < 10)
        {
            item.rankPosLabel.gameObject.SetActive(false);
            item.rankPosSprite.gameObject.SetActive(true);
            item.rankPosSprite.spriteName = "RankNum" + (index + 1);
        }
        else
        {
            item.rankPosLabel.gameObject.SetActive(true);
            item.rankPosLabel.text = (index + 1).ToString();
            item.rankPosSprite.gameObject.SetActive(false);
        }

        item.rankCtrl = info;
    }

    public void ClickClose()
    {
        gameObject.SetActive(false);
        GameUI_GameCopter.instance.normalTitle.SetActive(true);
        // panelType was set by whichever panel opened the ranks. The ListPanel case also clears
        // isCopterWin, so the next challenge list Init restores the stored team sizes rather than
        // rolling new ones.
        switch (GameUI_GameCopter.instance.panelType)
        {
            case TowerPanelType.StartPanel:
                GameUI_GameCopter.instance.ShowStartCopterPanel();
                break;
            case TowerPanelType.ListPanel:
                GameCopter.Instance.isCopterWin = false;
                GameUI_GameCopter.instance.ShowListPanel();
                break;
            case TowerPanelType.SuccessPanel:
                GameUI_GameCopter.instance.ShowSuccessAwardPanel();
                break;
        }
    }

    public void ShowTowerRank(GameObject obj)
    {
        // The tab object's name must parse as an integer. Values other than 0 to 3 fall back to
        // ONE.
        int index = int.Parse(obj.name);
        TowerRankType type = TowerRankType.ONE;
        switch (index)
        {
            case 0:
                type = TowerRankType.ONE;
                break;
            case 1:
                type = TowerRankType.TWO;
                break;
            case 2:
                type = TowerRankType.THREE;
                break;
            case 3:
                type = TowerRankType.FOUR;
                break;
        }
        GameUI_GameCopter.instance.GetTowerRankInfo(type);
    }
}
