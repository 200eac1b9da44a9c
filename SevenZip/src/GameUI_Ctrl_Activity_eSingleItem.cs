/*
 * Fills one recharge-return tier row with its bonus text, range label and a background that cycles
 * through three textures.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_eSingleItem : MonoBehaviour
{
    public UILabel mInfo;
    public UILabel mCount;
    public UITexture mBg;
    public int index;
    public void Init(SingleBackCtrl data)
    {
        mCount.text = 
            "Extra " + data.gemVal.ToString() + "% Dia.+ " + data.goldVal.ToString() + "times Silver";

        // valEnd of -1 marks an open-ended tier, e.g. ">= 1000"; otherwise a range such as
        // "100-999".
        if (data.valEnd == -1)
        {
            mInfo.text = ">= " + data.valStart;
        }
        else
        {
            mInfo.text = data.valStart + "-" + data.valEnd;
        }
        // index is 1-based, so rows 1, 2 and 3 get SingleBg0, SingleBg1 and SingleBg2, and row 4
        // wraps to SingleBg0.
        string bg = "SingleBg" + (index - 1) % 3;
        mBg.mainTexture = HxSingleton<HxIO>.Ins.LoadActivityBg(bg);
    }
}
