/*
 * Shows the advance reward: Init fills labels for yesterday's top floor, the per-attribute bonus
 * and the current totals, and ChooseAttributeToAdd applies the bonus to the attribute the player
 * clicks.
 */
using System;
using UnityEngine;

public class GameUI_Ctrl_CopterTiQianAward : MonoBehaviour
{
    public UILabel attributeAddValLabel;
    public UILabel strengthAddValLabel;
    public UILabel intellAddValLabel;
    public UILabel skillAddValLabel;
    public UILabel strengthTotalAddValLabel;
    public UILabel intellTotalAddValLabel;
    public UILabel skillTotalAddValLabel;
    public UILabel yesterDayTopLayerLabel;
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
        yesterDayTopLayerLabel.text = GameCopter.Instance.tower.lastMaxFloor.ToString();
        // The same forwardProperty value goes into all four bonus labels.
        attributeAddValLabel.text = GameCopter.Instance.tower.forwardProperty.ToString();
        strengthAddValLabel.text = GameCopter.Instance.tower.forwardProperty.ToString();
        intellAddValLabel.text = GameCopter.Instance.tower.forwardProperty.ToString();
        skillAddValLabel.text = GameCopter.Instance.tower.forwardProperty.ToString();
        strengthTotalAddValLabel.text = GameCopter.Instance.tower.strength.ToString();
        intellTotalAddValLabel.text = GameCopter.Instance.tower.intelligence.ToString();
        skillTotalAddValLabel.text = GameCopter.Instance.tower.artifice.ToString();
        todayTopLayerLabel.text = GameCopter.Instance.tower.maxFloor.ToString();
        curScoreLabel.text = GameCopter.Instance.tower.point.ToString();
        curRankPosLabel.text = GameCopter.Instance.selfRankPos.ToString();
    }

    public void ChooseAttributeToAdd(GameObject obj)
    {
        // The clicked object's name is parsed as an integer and cast to EnhanceType, so names must
        // match the enum's numeric values; the panel hides before AddProperty is called with
        // false.
        int index = Int32.Parse(obj.name);
        gameObject.SetActive(false);
        GameCopter.Instance.AddProperty((EnhanceType)index, false);
    }

}
