/*
 * One product row in the charge list. Buy shows the loading UI when Google Play billing is
 * supported. The "EnThirdPartyPayment" key opens third-party payment. Any other key becomes an
 * OrderInfo passed to the platform SDK's Pay. Start and OnDrag forward to the base list item.
 */
using UnityEngine;

public class GameUI_Ctrl_ChargeItem : DynamicListItemBase
{
    public UITexture iconTex;
    public UILabel nameLabel;
    public UILabel descLabel;
    public UILabel priceLabel;
    public UISprite bgSprite;
    public GameObject moneyIcon;

    public string productKey;
    public ClientChargeCtrlEN chargeCtrl;

    // Use this for initialization
    void Start()
    {
        base.Start();
    }

    public void Release()
    {
        iconTex = null;
        
        bgSprite = null;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnDrag(UnityEngine.Vector2 delta)
    {
        base.OnDrag(delta);
    }


    public void Buy()
    {
        if (AfGooglePlayManager.isBillingSupported)
        {
            // Buy itself never hides the loading UI again, on either payment path.
            GameUI_NetingEx.Ins.AppearNetingUI();
            Debug.LogError("--->> Buy 购买时显示Loading");
        }

        //第三方充值
        if (productKey == "EnThirdPartyPayment")
        {
            GameUI_GameCharge.Ins.ShowThirdPay();
        }
        else
        {
            NetworkGameObject.AddStr("Buy---------productKey:" + productKey);

            Debug.Log("Buy---------productKey:" + productKey);

			OrderInfo order=new OrderInfo();
			order.productId=productKey;
			SDKManager.ins.platformBaseIns.Pay(order);   
        }
    }
}
