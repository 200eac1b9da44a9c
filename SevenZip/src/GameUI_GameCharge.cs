/*
 * Runs the recharge screen. Awake chooses between the VIP section and the info object, and Start
 * opens the screen, which plays the UI animation and initialises chargeCtrl. Closing notifies
 * GameUI_CallBack, releases the atlas and the charge controller, destroys the object, unloads
 * unused assets and forces a garbage collection. Viewing VIP privileges hides the screen until the
 * next gameUIAppearCallBack, and ShowThirdPay opens an external payment page in the browser.
 */
using System;
using UnityEngine;


public class GameUI_GameCharge : GameUI
{
    public static GameUI_GameCharge Ins;

    public GameUI_Ctrl_Charge chargeCtrl;

    public GameObject vip_Root;
    public GameObject infoObj;
	private WebViewManager webView;

	#region 支付框UV坐标
	public Transform LU;
	public Transform RD;
	#endregion


    void Awake()
    {
        Ins = this;
        // When GetVipLock returns true the VIP section is shown and the info object hidden;
        // otherwise the reverse.
        if (PELTERIA_Helper.GetVipLock())
        {
            vip_Root.SetActive(true);
            infoObj.SetActive(false);
        }    
        else
        {
            vip_Root.SetActive(false);
            infoObj.SetActive(true);
        }
    }

	void Start()
	{
		// Opening happens from Start, so instantiating the prefab is enough to show and initialise
		// the screen.
		OpenUI (GameUIType.NONE);
		if (webView == null)
		{
			webView = gameObject.GetComponent<WebViewManager> ();
		}
	}

    #region 回调
    /// <summary>
    /// 进行所需回调的注册
    /// </summary>
    public override void InitCallBack()
    {
        base.InitCallBack();
        GameUI_CallBack.Instance.gameChargeOkCallBack += Instance_gameChargeOkCallBack;
    }

    /// <summary>
    /// 进行所有回调的卸载
    /// </summary>
    public override void UnitCallBack()
    {
        base.UnitCallBack();
        GameUI_CallBack.Instance.gameChargeOkCallBack -= Instance_gameChargeOkCallBack;
    }
    #endregion

    #region 公用
    /// <summary>
    /// 打开客户端UI
    /// </summary>
    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        PlayerUIAnimation();

        chargeCtrl.Init();
    }

    /// <summary>
    /// 关闭客户端UI
    /// </summary>
    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// 关闭客户端UI
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        /// 调用父函数
        base.CloseUI(type);

        // Listeners hear about the close before the atlas, the controller and the object are
        // released.
        GameUI_CallBack.Instance.CloseChargePanel();

        GameTools.ReleaseAtlas(gameObject);
        chargeCtrl.Release();
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        // The collection is forced after the unload so memory freed by the destroyed screen is
        // reclaimed at once.
        System.GC.Collect();
    }

    /// <summary>
    /// 隐藏UI的Update
    /// </summary>
    public override void HideUI()
    {
        base.HideUI();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 恢复UI的Update
    /// </summary>
    public override void AppearUI()
    {
        base.AppearUI();
        gameObject.SetActive(true);
    }
    #endregion

    #region 事件
    public void ViewVipPrivilege()
    {
        HideUI();
        // A one-shot subscription: UIAppearCallBack removes itself before showing the screen
        // again.
        GameUI_CallBack.Instance.gameUIAppearCallBack += UIAppearCallBack;
        Game_Con_VIP.Ins.InstanceUIObj();
    }

    public void UIAppearCallBack()
    {
        GameUI_CallBack.Instance.gameUIAppearCallBack -= UIAppearCallBack;
        AppearUI();
    }

    void Instance_gameChargeOkCallBack()
    {
        Game_Con_BuySuccess.Ins.InstanceUIObj();
    }
    #endregion

    public void ShowThirdPay()
    {
        string playerId = GamePlayer.Instance.data.playerId;
        // The server id defaults to the last entry of serverList and is replaced by the saved
        // "ServerIndex" preference when one exists.
        int serverId = NetBase.serverList[NetBase.serverList.Count - 1].serverId;
        if (PlayerPrefs.HasKey("ServerIndex"))
        {
            serverId = PlayerPrefs.GetInt("ServerIndex");
        }

        // The uid and server_id query values carry the player id and the chosen server id.
        string url = "https://api.paymentwall.com/api/subscription/?key=YOUR_PAYMENTWALL_KEY&widget=m2_2&uid=" + playerId + "&server_id=" + serverId;
        Application.OpenURL(url);
    }
}
