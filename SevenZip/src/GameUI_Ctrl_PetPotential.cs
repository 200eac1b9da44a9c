/*
 * Fills the potential panel for card PetId: current pt, pd, md and star, the next star, a gold
 * cost looked up by player level, and a fixed gem value of 10.
 */
using UnityEngine;

/// <summary>
/// Serializable so the labels can be assigned as one group in the inspector.
/// </summary>
[System.Serializable]
public class UiPanelLabels{
    public UILabel LabelPtValue;
    public UILabel LabelPdValue;
    public UILabel LabelMdValue;

    public UILabel LabelGoldValue;
    public UILabel LabelGmValue;

    public UILabel LabelStarFromValue;
    public UILabel LabelStarToValue;

    public UILabel LabelPtAddValue;
    public UILabel LabelPdAddValue;
    public UILabel LabelMdAddValue;

}
public class GameUI_Ctrl_PetPotential : MonoBehaviour {

    public string PetId;

    public UiPanelLabels UiPanelLabelsInstance = new UiPanelLabels();


    void Awake()
    {
        InitCallBack();
    }    
    public void InitCallBack()
    {

    }
    
    public void  Init()
	{
        // PetId must be set and present in GameCards first, or the dictionary indexer throws
        // KeyNotFoundException.
        GameCardCtrl card = GameCards.Instance.dic[PetId];
        UiPanelLabelsInstance.LabelPtValue.text = card.pt.ToString();
        UiPanelLabelsInstance.LabelPdValue.text = card.pd.ToString();
        UiPanelLabelsInstance.LabelMdValue.text = card.md.ToString();

        UiPanelLabelsInstance.LabelStarFromValue.text = card.star.ToString();
        UiPanelLabelsInstance.LabelStarToValue.text = (card.star + 1).ToString();

        int nplayer = GamePlayer.Instance.data.playerLevel;
        UiPanelLabelsInstance.LabelGoldValue.text = ClientPotentialData.Instance.GetPotentialData(nplayer).ToString();
        UiPanelLabelsInstance.LabelGmValue.text = "10";
    }
}
