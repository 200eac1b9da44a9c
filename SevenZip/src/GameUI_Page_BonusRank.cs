/*
 * Fills each GameUI_Table_BonusType from the BONUS list every time the page is enabled. It clears
 * every table first, so stale icons disappear even when BONUS is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Page_BonusRank : MonoBehaviour {

    public GameUI_Table_BonusType[] BonusType;

    void OnEnable()
    {
        Debug.Log("UI开启");

        SwitchTime12();
    }

    List<OpLotteryConfigs> BONUS;

    void SwitchTime12()
    {
        ClearUI();
        RefreshUI();
    }

    void SwitchTime21()
    {
        ClearUI();
        RefreshUI();
    }
    void SwitchTime24()
    {
        ClearUI();
        RefreshUI();
    }

    void ClearUI()
    {
        for (int i = 0; i < BonusType.Length; i++)
        {
            BonusType[i].Clear();
        }
    }

    void RefreshUI()
    {

        if (BONUS == null || BONUS.Count == 0)
        {
            Debug.LogError("没有奖励数据");
            return;
        }
        
        // aa takes the values 1, 2, 3 and so on. Table i gets BONUS[0] as its extra reward and
        // BONUS[i + 1] as its normal one, so three tables need four entries.
        int aa = 0;

        for (int i = 0; i < BonusType.Length; i++)
        {
            aa += 1;
            BonusType[i].Insert(BONUS[0], BONUS[aa]);
        }
    }
}
