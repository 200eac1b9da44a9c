/*
 * Each time it is enabled, the personal rank page hides every rank row.
 */
using UnityEngine;

public class GameUI_Page_PersonalRank : MonoBehaviour
{
    public GameUI_Table_LotteryRank[] RankTable;

    private void OnEnable()
    {
        Debug.Log("GameUI_Page_PersonalRank 开启");
        RefreshUI();
    }

    private void OnDisable()
    {
        Debug.Log("GameUI_Page_PersonalRank 关闭");
    }

    /// <summary>
    /// Only clears the rows; no rank rows are filled here.
    /// </summary>
    void RefreshUI()
    {
        Clear();
    }

    void Clear()
    {
        for (int i = 0; i < RankTable.Length; i++)
        {
            RankTable[i].Clear();
        }
    }
}
