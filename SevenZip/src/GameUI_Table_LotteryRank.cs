/*
 * One rank row: Insert sets the player name and count and shows the row, and Clear hides the whole
 * row.
 */
using UnityEngine;


public class GameUI_Table_LotteryRank : MonoBehaviour
{
    public UILabel Playername;
    public UILabel LotteryCount;

    public void Clear()
    {
        gameObject.SetActive(false);

    }

    public void Insert(string playerName,int lotteryCount)
    {
        Playername.text = playerName; 
        LotteryCount.text = lotteryCount.ToString();

        gameObject.SetActive(true);
    }
}
