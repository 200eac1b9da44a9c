/*
 * Shows the run result when no reward is pending. Init copies the tower stat totals, the day's top
 * floor, points and rank into labels. ContinueCopterTower hides the panel and opens the first
 * panel whose GameCopter check passes, trying random drop award, start, property exchange and then
 * list. ShowRankPanel maps a clicked object's numeric name to a rank type and requests that
 * ranking.
 */
using System;
using UnityEngine;

public class GameUI_Ctrl_CopterSuccessNotGetAward : MonoBehaviour
{
    public UILabel strengthTotalAddValLabel;
    public UILabel intelliTotalAddValLabel;
    public UILabel skillTotalAddValLabel;
    public UILabel todayTopLayerLabel;
    public UILabel curScoreLabel;
    public UILabel curRankPosLabel;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {
        strengthTotalAddValLabel.text = GameCopter.Instance.tower.strength.ToString();
        intelliTotalAddValLabel.text = GameCopter.Instance.tower.intelligence.ToString();
        skillTotalAddValLabel.text = GameCopter.Instance.tower.artifice.ToString();
        todayTopLayerLabel.text = GameCopter.Instance.tower.maxFloor.ToString();
        curScoreLabel.text = GameCopter.Instance.tower.point.ToString();
        curRankPosLabel.text = GameCopter.Instance.selfRankPos.ToString();
    }

    public void ContinueCopterTower()
    {
        gameObject.SetActive(false);
        if (GameCopter.Instance.IfHasRandomDropAward())
        {
            GameUI_GameCopter.instance.ShowRandomDropAwardPanel();
        }
        else if (GameCopter.Instance.IfShowStartPanel())
        {
            GameUI_GameCopter.instance.ShowStartCopterPanel();
        }
        else if (GameCopter.Instance.IfShowPropertyExchangePanel())
        {
            GameUI_GameCopter.instance.ShowPropertyExchangePanel();
        }
        else
        {
            GameUI_GameCopter.instance.ShowListPanel();
        }
    }

    public void ShowRankPanel(GameObject obj)
    {
        // ListPanel is recorded as the current panel type before the rank request.
        GameUI_GameCopter.instance.panelType = TowerPanelType.ListPanel;
        // The object's name must parse as an integer, or Int32.Parse throws. Names 0 to 3 map to
        // ONE to FOUR, and any other number keeps ONE.
        int index = Int32.Parse(obj.name);
        TowerRankType rankType = TowerRankType.ONE;
        switch (index)
        {
            case 0:
                rankType = TowerRankType.ONE;
                break;
            case 1:
                rankType = TowerRankType.TWO;
                break;
            case 2:
                rankType = TowerRankType.THREE;
                break;
            case 3:
                rankType = TowerRankType.FOUR;
                break;
        }
        GameUI_GameCopter.instance.GetTowerRankInfo(rankType);
    }
}
