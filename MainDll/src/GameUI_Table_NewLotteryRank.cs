/*
 * One row of the lottery ranking. Insert writes a player name and lottery count and shows the row.
 * Clear hides it, and the row keeps no other state.
 */
using UnityEngine;

public class GameUI_Table_NewLotteryRank : GameUIbase
{
    /// <summary>
    /// An instance field, so each row toggles only its own object.
    /// </summary>
    private GameObject mself = null;

    public override void InitUI(GameObject obj)
    {
        mself = obj;
        base.InitUI(obj);
    }

    #region "界面装配"
    public UILabel Playername
    {
        get
        {
            return uicompent.GetUILabel("playerName");
        }
    }

    public UILabel LottryCount
    {
        get
        {
            return uicompent.GetUILabel("LottryCount");
        }
    }
    #endregion

    public void Clear()
    {
        mself.SetActive(false);
    }

    public void Insert(string playerName,int lotteryCount)
    {
        Playername.text = playerName;
        LottryCount.text = lotteryCount.ToString();
        mself.SetActive(true);
    }
}
