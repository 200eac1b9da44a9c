/*
 * Fills one row of the guild boss damage ranking from a GuildBossHitBean, using index, set before
 * Init, as the zero-based rank.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionBossHitItem : MonoBehaviour
{
    public string PlayerID;

    public UISprite mRank;

    public UITexture mHeadImage;

    public UISprite mSex;

    public UILabel mRankNum;

    public UILabel mPlayerName;

    public UILabel mLevel;

    public UILabel mHit;

    public int index;

    public int baseIndex;

    public void Init(GuildBossHitBean item)
    {
        PlayerID = item.playerId;
        // The top three ranks use the sprites 1 to 3 with no number label; from the fourth on,
        // index 4 shows 5 over the generic Rank sprite.
        if (index < 3)
        {
            mRank.spriteName = (index + 1).ToString();
            mRankNum.text = string.Empty;
        }
        else
        {
            mRankNum.text = (index+1).ToString();
            mRank.spriteName = "Rank";
        }
        mHeadImage.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(item.iconType + "_Icon");
        mSex.spriteName = item.playerSex == 0 ? "nv" : "nan";
        mPlayerName.text = item.playerName;
        mLevel.text = "Lv." + item.playerLevel;
        mHit.text = "Damage:"+item.beatScore;
    }
}
