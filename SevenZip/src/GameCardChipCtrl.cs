/*
 * Tracks how many chips of one card the player holds and, on Init, registers itself in GameCards
 * three times: in the list for its config nature, in the None list that collects every chip, and
 * in chipDic keyed by pet id.
 */
using UnityEngine;

/// <summary>
/// 卡模块里的卡碎片Ctrl类，每一张完整的碎片（当数量为0时，该碎片成为不完整碎片）
/// </summary>
public class GameCardChipCtrl
{
    public string petId;
    public int count;

    public string Count
    {
        get
        {
            // Pads to two digits, so 7 shows as "07" while 12 stays "12".
            if (count < 10)
            {
                return "0" + count.ToString();
            }
            else
            {
                return count.ToString();
            }
        }
    }

    public void Init(string petId, int count)
    {
        this.petId = petId;
        this.count = count;
        ClientCardCtrl Data = ClientCardData.Instance.dic[petId];
        GameCards.Instance.allPetChipDic[(eCardNature)Data.nature].Add(this);
        GameCards.Instance.allPetChipDic[eCardNature.None].Add(this);
        GameCards.Instance.chipDic.Add(petId, this);
    }
}
