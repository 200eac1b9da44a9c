/*
 * Drives the fragment panel for one medal: InitData looks the medal up by id, shows the 4-, 5- or
 * 6-piece layout that matches its chip count, hands the medal to that layout's item script and
 * fills the experience bar, the combine controls and the protection controls. A coroutine then
 * redraws the combine and protection countdowns once a second from the timers on the medal record
 * and on GameMedal. Button handlers forward to GameMedal or GameUI_Medal, and RefreshUI replays
 * InitData for the same medal. medalCtrl, set by InitData, is the state the rendering and combine
 * methods read, so InitData must run before them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 碎片管理器
/// </summary>
public class GameUI_Ctrl_MedalFragmentManager : MonoBehaviour
{
    /// <summary>
    /// 静态实例
    /// </summary>
    public static GameUI_Ctrl_MedalFragmentManager instance;
    /// <summary>
    /// 碎片4脚本
    /// </summary>
    public GameUI_Ctrl_FragmentItem item4Script;
    /// <summary>
    /// 碎片5脚本
    /// </summary>
    public GameUI_Ctrl_FragmentItem item5Script;
    /// <summary>
    /// 碎片6脚本
    /// </summary>
    public GameUI_Ctrl_FragmentItem item6Script;
    /// <summary>
    /// 碎片4面板
    /// </summary>
    public GameObject fragment4PiecePanel;
    /// <summary>
    /// 碎片5面板
    /// </summary>
    public GameObject fragment5PiecePanel;
    /// <summary>
    /// 碎片6面板
    /// </summary>
    public GameObject fragment6PiecePanel;
    /// <summary>
    /// 合成黑罩
    /// </summary>
    public GameObject compoundBlackObj;
    /// <summary>
    /// 合成价格
    /// </summary>
    public GameObject compoundPriceObj;
    /// <summary>
    /// 免战黑罩
    /// </summary>
    public GameObject avoidWarBlackObj;
    /// <summary>
    /// 免战价格
    /// </summary>
    public GameObject avoidWarPriceObj;
    /// <summary>
    /// 完成按钮
    /// </summary>
    public GameObject finishBtObj;
    /// <summary>
    /// 合成物体
    /// </summary>
    public GameObject compoundObj;
    /// <summary>
    /// 碎片信息框
    /// </summary>
    public GameObject chipDialogObj;
    /// <summary>
    /// 时间信息
    /// </summary>
    public GameObject timeInfoObj;
    /// <summary>
    /// 经验条
    /// </summary>
    public UISlider expSlider;
    /// <summary>
    /// 经验进度
    /// </summary>
    public UILabel expProgressLabel;
    /// <summary>
    /// 免战价格
    /// </summary>
    public UILabel avoidWarPriceLabel;
    /// <summary>
    /// 正在合成剩余时间
    /// </summary>
    public UILabel compoundleftTimeLabel;
    /// <summary>
    /// 免战剩余时间
    /// </summary>
    public UILabel avoidWarLeftTimeLabel;
    /// <summary>
    /// 碎片信息：军团名称
    /// </summary>
    public UILabel medalChipNameLabel;
    /// <summary>
    /// 碎片信息：军团描述
    /// </summary>
    public UILabel medalChipDescLabel;
    /// <summary>
    /// 碎片信息：属性增加
    /// </summary>
    public UILabel medalAddValueLabel;
    /// <summary>
    /// 碎片信息：图标显示
    /// </summary>
    public UITexture medalChipIconTex;
    /// <summary>
    /// 军团数据
    /// </summary>
    GameMedalCtrl medalCtrl;

    /// <summary>
    /// 设置引用
    /// </summary>
    void Awake()
    {
        // Published so other UI code can reach the current panel; a later Awake on another copy
        // overwrites it.
        instance = this;
    }
    /// <summary>
    /// 释放资源
    /// </summary>
    public void Release()
    {
        // Drops the dialog's loaded icon texture before clearing the references, then lets each of
        // the three piece layouts release its own resources.
        medalChipIconTex.mainTexture = null;
        medalChipIconTex = null;
        expSlider = null;
        item4Script.Release();
        item5Script.Release();
        item6Script.Release();
    }

    void OnDisable()
    {
        StopCoroutine("OpenTimerCor");
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="medalId"></param>
    public void InitData(string medalId)
    {
        // Dictionary lookup: an id missing from GameMedal.Instance.datas throws
        // KeyNotFoundException, so callers must pass a known medal id.
        medalCtrl = GameMedal.Instance.datas[medalId];
        ClientMedalCtrl cmc = medalCtrl.data;

        int chip = cmc.chip;
        GameUI_Ctrl_FragmentItem chipItemScript = null;
        // The chip count picks which piece layout is visible and which item script receives the
        // medal; for a count of 4, 5 or 6 exactly one of the three panels ends up active.
        switch (chip)
        {
            case 4:
                fragment4PiecePanel.SetActive(true);
                fragment5PiecePanel.SetActive(false);
                fragment6PiecePanel.SetActive(false);
                chipItemScript = item4Script;
                break;
            case 5:
                fragment4PiecePanel.SetActive(false);
                fragment5PiecePanel.SetActive(true);
                fragment6PiecePanel.SetActive(false);
                chipItemScript = item5Script;
                break;
            case 6:
                fragment4PiecePanel.SetActive(false);
                fragment5PiecePanel.SetActive(false);
                fragment6PiecePanel.SetActive(true);
                chipItemScript = item6Script;
                break;
        }
        SetExpProgress();
        SetAvoidWarState();

        chipItemScript.InitData(medalCtrl);
        SetCompoundState();
        // StartCoroutine runs the loop body at once up to its first yield, then repeats it once
        // per second.
        StartCoroutine(OpenTimerCor());
        // Any fragment dialog left open from a previous medal is hidden.
        chipDialogObj.SetActive(false);
    }

    IEnumerator OpenTimerCor()
    {
        while (true)
        {
            // The test is >= 0 and so includes zero, so the tick on which the countdown reaches 0
            // still redraws and moves the panel out of the counting state.
            if (medalCtrl.leftTime >= 0)
                SetCompoundState();
            // Protection is redrawn only while its timer is above zero.
            if (GameMedal.Instance.protectLeftTime > 0)
                SetAvoidWarState();
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// 显示详细信息
    /// </summary>
    public void ShowDetail()
    {
        GameUI_Medal.Ins.ShowDetailPanel(medalCtrl.id);
    }
    /// <summary>
    /// 合成军团
    /// </summary>
    public void CompoundMedal()
    {
        // Forwards to GameMedal with the current medal's id; this method does not redraw the panel
        // itself.
        GameMedal.Instance.MedalCombine(medalCtrl.id);
    }
    /// <summary>
    /// 免战
    /// </summary>
    public void AvoidWar()
    {
        GameMedal.Instance.AvoidWar();
    }
	
    /// <summary>
    /// 完成
    /// </summary>
    public void FinishCompound()
    {
        GameMedal.Instance.FinishMedal(medalCtrl.id);
    }
    /// <summary>
    /// 设置经验进度
    /// </summary>
    void SetExpProgress()
    {
        if (medalCtrl != null)
        {
            // Attribute rows are keyed id_level: the current level's row holds the energy already
            // reached, and the next level's row holds the energy needed for that level.
            string nextId = medalCtrl.id + "_" + medalCtrl.level;
            int mesureExp = ClientMedalData.Instance.attributeDatas[nextId].energy;
            string colseId = medalCtrl.id + "_" + (medalCtrl.level + 1);
            int nextLevelExp = ClientMedalData.Instance.attributeDatas[colseId].energy;
            int exp = medalCtrl.exp;
            // Example: thresholds of 100 and 250 with exp 160 give realExp 60 and nextExp 150, so
            // the slider reads 0.4 and the label shows 60/150.
            int realExp = exp - mesureExp;
            int nextExp = nextLevelExp- mesureExp;
            // At zero progress the foreground sprite is hidden, so no zero-length fill is drawn.
            if (realExp == 0)
            {
                expSlider.foreground.gameObject.SetActive(false);
            } else
            {
                expSlider.foreground.gameObject.SetActive(true);
                float value = realExp * 1f / (nextExp * 1f);
                expSlider.sliderValue = value;
            }
            expProgressLabel.text = realExp + "/" + nextExp;
            // The first three characters of the medal name prefix the next level's bonus; a name
            // shorter than three characters makes Substring throw.
            medalAddValueLabel.text = medalCtrl.data.name.Substring(0,3) + ".+" + ClientMedalData.Instance.attributeDatas[colseId].value;
        }
    }
    /// <summary>
    /// 设置合成状态
    /// </summary>
    public void SetCompoundState()
    {
        // Three states: a positive leftTime shows the countdown under the black mask; a finished
        // combine (wasCombine) shows the finish button; otherwise the combine button and price
        // show, masked unless GameMedal reports that the medal can be combined.
        if (medalCtrl.leftTime > 0)
        {
            compoundObj.SetActive(true);
            finishBtObj.SetActive(false);
            compoundPriceObj.SetActive(false);
            compoundBlackObj.SetActive(true);
            compoundleftTimeLabel.gameObject.SetActive(true);
            compoundleftTimeLabel.text = GameTools.FormatTime(medalCtrl.leftTime);
            timeInfoObj.SetActive(true);
        }
        else
        {
            timeInfoObj.SetActive(false);
            if (medalCtrl.wasCombine)
            {
                compoundObj.SetActive(false);
                finishBtObj.SetActive(true);
            } else
            {
                compoundObj.SetActive(true);
                finishBtObj.SetActive(false);
                compoundPriceObj.SetActive(true);
                compoundleftTimeLabel.gameObject.SetActive(false);
                if (GameMedal.Instance.IfCanCompoundMedal(medalCtrl))
                {
                    compoundBlackObj.SetActive(false);
                } else
                {
                    compoundBlackObj.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// 设置免战状态
    /// </summary>
    public void SetAvoidWarState()
    {
        // Active protection shows its countdown and masks the button; otherwise the price shows
        // and the mask is removed.
        if (GameMedal.Instance.protectLeftTime > 0)
        {
            avoidWarPriceObj.SetActive(false);
            avoidWarBlackObj.SetActive(true);
            avoidWarLeftTimeLabel.gameObject.SetActive(true);
            avoidWarLeftTimeLabel.text = GameTools.FormatTime(GameMedal.Instance.protectLeftTime);
        }
        else
        {
            avoidWarPriceObj.SetActive(true);
            avoidWarPriceLabel.gameObject.SetActive(true);
            // Price rows are indexed from level 1, so a player at level 1 reads lootDatas[0].
            avoidWarPriceLabel.text = ClientMedalData.Instance.lootDatas[GamePlayer.Instance.data.playerLevel-1].brandCost.ToString();
            avoidWarLeftTimeLabel.gameObject.SetActive(false);
            avoidWarBlackObj.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    public void RefreshUI()
    {
        // Re-runs the full InitData for the same medal id, which also starts the timer coroutine
        // again.
        InitData(medalCtrl.id);
    }
    /// <summary>
    /// 展现碎片信息框
    /// </summary>
    /// <param name="medal"></param>
    public void ShowChipDialog(GameMedalCtrl medal, string chipIcon, int chipIndex)
    {
        medalChipIconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadMedal(chipIcon, false);
        // The title joins the medal name, the LANG_310 language string and chipIndex as passed in.
        medalChipNameLabel.text = medal.data.name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_310) + chipIndex;
        medalChipDescLabel.text = medal.data.desc;
        chipDialogObj.SetActive(true);
    }
    /// <summary>
    /// 抢夺
    /// </summary>
    public void Grab()
    {
        // Requests the medal list for the chip id stored on GameMedal as tempClickChipId, not for
        // this panel's medal.
        GameUI_Medal.Ins.GetMedalList(GameMedal.Instance.tempClickChipId);
    }
    /// <summary>
    /// 关闭信息框
    /// </summary>
    public void CloseDialog()
    {
        chipDialogObj.SetActive(false);
    }
}
