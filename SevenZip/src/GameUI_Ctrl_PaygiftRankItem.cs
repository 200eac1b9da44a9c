/*
 * Fills one leaderboard row from a rank entry, taking its place from the index that must be set
 * before Init.
 */
using UnityEngine;

public class GameUI_Ctrl_PaygiftRankItem : MonoBehaviour {

    public UISprite mRank;
    public UILabel mRankNum;
    public UILabel mPlayerName;
    public UILabel mPoint;
    public int index;
    public int baseIndex;

    public void Init(GameChargeGiftRank item)
    {
        // Indexes 0 to 2 show sprites named 1 to 3 with no number; later rows show the number next
        // to the Rank sprite, so index 4 shows 5.
        if (index < 3)
        {
            mRank.spriteName = (index + 1).ToString();
            mRankNum.text = string.Empty;
        }
        else
        {
            mRankNum.text = (index + 1).ToString();
            mRank.spriteName = "Rank";
        }
        mPlayerName.text = item.name;
        mPoint.text = item.score.ToString();
    }
}
