/*
 * Holds the client view of one owned gem. Init combines the server instance's id, level, exp and
 * placement with the static config row for its stoneId and level. The exp helpers work out level
 * progress and upgrade previews from the cumulative exp tables in ClientStoneData.
 */
using UnityEngine;



public class GameStoneCtrl
{
    public string id;
    public string stoneId;
    public string name;
    public string icon;
    public int level;
    public int allExp;
    public int val;
    public int gravel;

    public GameProType type;
    public QuType quality;
    public bool isChoose;

    /// <summary>
    /// Zero-based placement; -1 in either index means the gem sits in the bag.
    /// </summary>
    public int posIndex = -1;

    public int teamIndex = -1;

    public GameStoneCtrl() { }

    public void Init(ServerStoneCtrl stone)
    {
        id = stone.id;
        stoneId = stone.stoneId;
        level = stone.level;
        // Config rows are indexed by level-1, so level must be at least 1 and within the row
        // count, or the lookup throws.
        var stoneCtrl = ClientStoneData.Instance.datasAttribute[stoneId][level - 1];
        icon = stoneCtrl.icon;
        type = (GameProType)stoneCtrl.type;
        name = stoneCtrl.name;
        quality = (QuType)stoneCtrl.quality;
        gravel = stoneCtrl.gravel;
        val = stoneCtrl.val;
        allExp = stone.exp;
        // Server indexes are one-based, with 0 meaning unplaced; subtracting one maps that to the
        // -1 bag marker.
        teamIndex = stone.teamIndex - 1;
        posIndex = stone.idx - 1;
    }
    public int MaxExp
    {
        get
        {
            return ClientStoneData.Instance.GetNeedExp(stoneId, level);
        }
    }
    public int NowExp
    {
        get
        {
            // Progress within the current level, taken from the cumulative allExp.
            return allExp - ClientStoneData.Instance.GetAllExp(stoneId, level);
        }
    }

    /// <summary>
    /// Exp this gem yields when consumed: its level's gravel plus all exp it has gathered, e.g.
    /// gravel 50 and allExp 120 give 170.
    /// </summary>
    public int GetOfferExp()
    {
        return ((ClientStoneData.Instance.datasAttribute[stoneId][level - 1]).gravel) + allExp;
    }

    /// <summary>
    /// Previews adding exp by finding the first level from the current one up to 10 whose
    /// cumulative requirement exceeds the new total, and returns {level, exp into it}. For example,
    /// a total of 150 with thresholds of 120 at level 3 and 200 at level 4 gives {4, 30}. Results
    /// at level 2 or below report level 2 measured from the level-1 total. If no level up to 10 is
    /// reached, it returns {row count, 0}.
    /// </summary>
    public int[] GetCheckExp(int addExp)
    {
        int ownExp = allExp + addExp;
        int[] nowData = new int[2];
        for (int i = level; i <= 10; i++)
        {
            int needExp = ClientStoneData.Instance.GetAllExp(stoneId, i);
            if (needExp > ownExp)
            {
                if (i <= 2)
                {
                    nowData[0] = 2;
                    nowData[1] = ownExp - ClientStoneData.Instance.GetAllExp(stoneId, 1);
                }
                else
                {
                    nowData[0] = i;
                    nowData[1] = ownExp - ClientStoneData.Instance.GetAllExp(stoneId, i - 1);
                }
                return nowData;
            }
        }
        nowData[0] = ClientStoneData.Instance.datasAttribute[stoneId].Length;
        nowData[1] = 0;
        return nowData;
    }

    public string GetDescInfo()
    {
        return ClientStoneData.Instance.GetStoneCtrl(stoneId, level).desc;
    }

    public string GetNextVal()
    {
        return "下一级:";
    }

}
