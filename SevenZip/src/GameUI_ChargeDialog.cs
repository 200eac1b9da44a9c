/*
 * Runs a charge prompt that opens itself in Start. OpenUI plays the open animation and calls Init.
 * Init shows the current VIP level, the next level capped at the chargeMoneys count, and the
 * amount still needed to reach the next level. It then hands the next level to the view manager.
 */
using UnityEngine;

public class GameUI_ChargeDialog : GameUI
{
    public static GameUI_ChargeDialog Ins;
    //VIP相关
    public UnityEngine.GameObject vip_Root;

    /// <summary>
    /// 当前VIP等级
    /// </summary>
    public UILabel curVipLevel;
    /// <summary>
    /// 下一VIP 等级
    /// </summary>
    public UILabel nextVipLevel;
    /// <summary>
    /// 所需钻石数
    /// </summary>
    public UILabel needGemsCountLabel;

    public UILabel titleVipLabel;

    /// <summary>
    /// VIP购买方式
    /// </summary>
    public GameUI_Ctrl_MallLiBaoViewManager viewManager;

    /// <summary>
    /// Replaced by the language text in Init before it is used.
    /// </summary>
    private string chargeInfo = "再充值#元，您将成为:";

    void Awake()
    {
        Ins = this;
      
        // The VIP section is shown only when the helper's check returns true.
        if (PELTERIA_Helper.GetVipLock())
        {
            vip_Root.SetActive(true);
        }
        else
        {
            vip_Root.SetActive(false);
        }
    }

    void Start()
    {
        OpenUI(GameUIType.NONE);
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        PlayerUIAnimation();
        Init();
    }

    private void Release()
    {
        viewManager.Release();
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);


        GameTools.ReleaseAtlas(gameObject);
        Release();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void HideUI()
    {
        base.HideUI();
    }



    private void Init()
    {
        int currentLevel = GamePlayer.Instance.data.vipLevel;

        //下一等级
        int nextLevel = currentLevel + 1;

        // With 10 entries, level 9 gives next level 10, and level 12 gives 13, which is capped
        // back to 10.
        if (nextLevel >= ClientVipData.Instance.chargeMoneys.Count)
        {
            nextLevel = ClientVipData.Instance.chargeMoneys.Count;
        }

        curVipLevel.text = currentLevel.ToString();
        
        titleVipLabel.text = nextVipLevel.text = nextLevel.ToString();

        int sumCharge;
        if (currentLevel >= ClientVipData.Instance.chargeMoneys.Count)
        {
            sumCharge = 0;
        }
        else
        {
            // The needed amount is the threshold for the current level minus the total already
            // charged; a threshold of 500 with 320 charged gives 180. At or beyond the last level
            // it is 0.
            sumCharge = ClientVipData.Instance.chargeMoneys[currentLevel] - GamePlayer.Instance.data.vipCharge;
        }

        chargeInfo = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10132);
        needGemsCountLabel.text = chargeInfo.Replace("#", sumCharge.ToString());


        viewManager.flag = true;
        viewManager.Init(nextLevel);
    }

	void Update () {
	
	}
    public void ClickClose()
    {
        // Notifies the callback hub before the panel closes.
        GameUI_CallBack.Instance.CloseChargeDialog();
        CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// 查看详情
    /// </summary>
    public void TurnToChargePanel()
    {
        // Closes this dialog first; the charge manager's stored uiType and specifiedParam then
        // decide which charge UI opens.
        CloseUI(GameUIType.NONE);
        GameUI_CallBack.Instance.TurnToChargePanel();
        GameUI_MainManager.uiManager.OpenChargeUIWithCallBack(GameChargeManager.Ins.uiType, GameChargeManager.Ins.specifiedParam);
    }

}
