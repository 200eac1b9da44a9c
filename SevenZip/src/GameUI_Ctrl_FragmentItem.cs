/*
 * Shows one medal with its name image, main icon, level, and a count and image for each chip the
 * player holds. InitData uses bright textures while the medal's leftTime is positive and dim ones
 * otherwise. ClickPiece records the chosen medal and chip in GameMedal. It then opens the chip
 * dialog, or a warning when a protection timer is running.
 */
using UnityEngine;

public class GameUI_Ctrl_FragmentItem : MonoBehaviour {
	public UILabel[] fragmentPieceCountLabels;
	public UILabel mainLevelLabel;
	public UITexture mainIconTex;
	public UITexture mainNameTex;
	public UITexture[] fragmentPieceSprites;

	GameMedalCtrl medalCtrl;
	private bool ifNeedStopCor = false;
	void Awake () {
	}
    /// <summary>
    /// 释放资源
    /// </summary>
    public void Release()
    {
        for (int i = 0; i < fragmentPieceSprites.Length; i++)
        {
            fragmentPieceSprites[i].mainTexture = null;
            fragmentPieceSprites[i] = null;
        }
        mainIconTex.mainTexture = null;
        mainIconTex = null;
        mainNameTex.mainTexture = null;
        mainNameTex = null;
    }

    public void InitData(GameMedalCtrl medal)
    {
        bool lightState = false;
		medalCtrl = medal;
        // A positive leftTime gives bright textures for the chips and main icon; zero or less
        // gives dim ones. The name image is always loaded dim.
        if (medal.leftTime > 0)
        {
            lightState = true;
        }
        else
        {
            lightState = false;
        }
		// Loops over the medal's chip count from its data, so the chip array and both UI arrays
		// must each hold at least that many entries. Chips the player has none of are hidden.
		for (int i = 0; i < medalCtrl.data.chip; i++)
		{
			if (medal != null && medalCtrl.chip[i].count>0)
			{
				fragmentPieceCountLabels[i].gameObject.SetActive(true);
				fragmentPieceCountLabels[i].text = "X" + medal.chip[i].count;
				fragmentPieceSprites[i].gameObject.SetActive(true);
				fragmentPieceSprites[i].mainTexture = HxSingleton<HxIO>.Ins.LoadMedal(medal.chip[i].icon, lightState);
			}
			else
			{
				fragmentPieceCountLabels[i].gameObject.SetActive (false);
				fragmentPieceSprites[i].gameObject.SetActive (false);
			}
        }
        mainNameTex.mainTexture = HxSingleton<HxIO>.Ins.LoadMedal("name" + medalCtrl.id, false);
        mainIconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadMedal(medalCtrl.id, lightState);
        mainLevelLabel.text = "LV." + medal.level;
    }
	public void ClickPiece(GameObject obj){
		//点击后 获取所点击的碎片 obj.name = drop_x x为1~4
		int idx = int.Parse (obj.name.Substring (5, 1));
		//传出选择的碎片ID
		string chipId=medalCtrl.id+"_"+idx;
		// The chip id uses the 1-based digit and the icon name uses it minus one. For "drop_3" on
		// medal M, this gives chipId "M_3" and icon "icM_2".
		string chipIcon = "ic" + medalCtrl.id + "_" + (idx - 1);
		// Stored before the branch, so GameMedal holds the medal and chip whether the warning or
		// the chip dialog opens.
		GameMedal.Instance.tempClickMedal = medalCtrl;
		GameMedal.Instance.tempClickChipId = chipId;
		//有目的锻造保护buff
		if (GameMedal.Instance.protectLeftTime > 0) {
			GameUI_Medal.Ins.ShowWarningDialog();
        }
        else
        {
            // With no protection time left, hasCancelProtect is reset to false before the chip
            // dialog opens.
            GameMedal.Instance.hasCancelProtect = false;
            GameUI_Ctrl_MedalFragmentManager.instance.ShowChipDialog(medalCtrl, chipIcon, idx);
        }
	}
}
