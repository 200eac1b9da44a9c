/*
 * Fills the tower success panel and pays out its reward. Init writes the tower's stat totals,
 * floor, points and rank to labels. It then picks either the top-floor drop list or the record
 * drop list, merges duplicate entries and lays them into the fixed item slots. GetAward sends the
 * picked list through ServerDrops and GameDrop. After a top reward it clears that list and calls
 * Init again so the record reward can follow; otherwise it clears the record list and opens the
 * next panel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_CopterSuccessManager : MonoBehaviour
{
    public GameObject[] itemObjs;
    public UITexture[] iconTexs;
    public UILabel[] countLabels;
    public UILabel strengthTotalAddValLabel;
    public UILabel intelliTotalAddValLabel;
    public UILabel skillTotalAddValLabel;
    public UILabel topLayerLabel;
    public UILabel curScoreLabel;
    public UILabel curRankPosLabel;
    public UILabel topTitleLabel;
    public GameObject recordTitle;
    public GameObject topTitle;

    /// <summary>
    /// The list Init picked; GetAward grants from it, so Init must run before GetAward.
    /// </summary>
    private List<DropCtrl> drops;
    /// <summary>
    /// Set when the top-floor reward is shown, which tells GetAward to rebuild this panel instead
    /// of closing it.
    /// </summary>
    private bool ifNeedShowAgain = false;
    void Start()
    {

    }

    public void Release()
    {
        GameTools.ReleaseUI(iconTexs);
        GameTools.ReleaseUI(itemObjs);
        recordTitle = null;
        topTitle = null;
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
        topLayerLabel.text = GameCopter.Instance.tower.floor.ToString();
        curScoreLabel.text = GameCopter.Instance.tower.point.ToString();
        curRankPosLabel.text = GameCopter.Instance.selfRankPos.ToString();
        if (GameCopter.Instance.IfHasTopPointsAward())
        {
            topTitle.SetActive(true);
            recordTitle.SetActive(false);
            int topFloor = GameCopter.Instance.tower.floor;
            // The title names a range from five floors below the reached floor up to that floor;
            // floor 30 gives 25 and 30.
            int startFloor = topFloor - 5;
            topTitleLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_316) + startFloor.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10175) + topFloor.ToString() + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10176);
            drops = GameCopter.Instance.tower.topDrop;
            ifNeedShowAgain = true;
        }
        else
        {
            topTitle.SetActive(false);
            recordTitle.SetActive(true);
            drops = GameCopter.Instance.tower.recordDrop;
            ifNeedShowAgain = false;
        }

        Dictionary<string, DropCtrl> dict = new Dictionary<string, DropCtrl>();
        List<DropCtrl> dataList = new List<DropCtrl>();
        foreach (DropCtrl temp in drops)
        {
            // The merge below edits these Clone results, while GetAward later grants from drops
            // itself.
            DropCtrl data = (DropCtrl)temp.Clone();
            dataList.Add(data);
        }
        foreach (DropCtrl tempData in dataList)
        {
            string key = tempData.id;
            // Drops with id "0" are keyed by their type instead, so all of them with one type
            // merge; two such drops of type 2 with counts 100 and 50 become one entry of 150.
            if (tempData.id == "0")
            {
                key = tempData.type.ToString();
            }
            if (!dict.ContainsKey(key))
            {
                dict.Add(key, tempData);
            }
            else
            {
                DropCtrl oldData = dict[key];
                int count = oldData.count;
                // The newer entry replaces the older one and carries the summed count.
                dict.Remove(key);
                tempData.count += count;
                dict.Add(key, tempData);
            }
        }

        // Slots follow the dictionary's enumeration order, which .NET does not promise to match
        // insertion order.
        List<DropCtrl> dataTemp = new List<DropCtrl>();
        foreach (KeyValuePair<string, DropCtrl> tempData in dict)
        {
            dataTemp.Add(tempData.Value);
        }

        // iconTexs and countLabels are indexed alongside itemObjs. Slots past the merged count are
        // hidden, and merged entries past itemObjs.Length get no slot.
        for (int i = 0; i < itemObjs.Length; i++)
        {
            if (i < dataTemp.Count)
            {
                itemObjs[i].SetActive(true);
                DropCtrl dropData = dataTemp[i];
                iconTexs[i].mainTexture = ClientDropData.Instance.GetDropIcon(dropData.id, (DropType)dropData.type);
                countLabels[i].text = "X" + dropData.count;
            }
            else
            {
                itemObjs[i].SetActive(false);
            }
        }

    }

    public void GetAward()
    {
        List<GameDropCtrl> gameDrops = ServerDrops.Instance.CheckDrop(drops);
        GameDrop.Instance.CheckDrop(gameDrops);
        // After a top reward the panel stays open: with topDrop cleared, Init now falls through to
        // the record list.
        if (ifNeedShowAgain)
        {
            GameCopter.Instance.tower.topDrop.Clear();
            Init();
            return;
        }
        GameCopter.Instance.tower.recordDrop.Clear();
        // The next panel is property exchange when GameCopter reports it, otherwise the list.
        if (GameCopter.Instance.IfShowPropertyExchangePanel())
        {
            GameUI_GameCopter.instance.ShowPropertyExchangePanel();
        }
        else
        {
            GameUI_GameCopter.instance.ShowListPanel();
        }
        gameObject.SetActive(false);
    }

    public void ShowRank()
    {
        // Records SuccessPanel as the current panel type before requesting rank type ONE.
        GameUI_GameCopter.instance.panelType = TowerPanelType.SuccessPanel;
        GameUI_GameCopter.instance.GetTowerRankInfo(TowerRankType.ONE);
    }


}
