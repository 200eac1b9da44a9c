/*
 * Holds the widget references for one mall list entry and the ClientMallCtrl bound to it. Start
 * and OnDrag forward to DynamicListItemBase, and ViewDetail passes the bound itemId to
 * GameUI_Mall.
 */
using UnityEngine;

public class GameUI_Ctrl_MallLiBaoItem : DynamicListItemBase {
    public UILabel descLabel;
    public UILabel showPriceLabel;
    public UILabel originalPriceLabel;
    public UILabel vipLevelLabel;
    
    public GameObject disCountObj;
    public GameObject priceObj;
    public GameObject vipObj;
    public UISprite originalPriceSprite;
    public UISprite showPriceSprite;

    public UITexture iconTex;
    public UIButtonMessage buyBtMsg;
    public UIButtonMessage viewBtMsg;

    /// <summary>
    /// Set by GameUI_Ctrl_MallLiBao.SetOneItem; ViewDetail reads it, so it must be bound before the
    /// view button is used.
    /// </summary>
    public ClientMallCtrl data;
    public void Release() {
        iconTex = null;
        originalPriceSprite = null;
        showPriceSprite = null;
        disCountObj = null;
        priceObj = null;
    }
	// Use this for initialization
	void Start () {
        base.Start();
	}

    // Update is called once per frame
    void Update () {
	    
	}

    void OnDrag(Vector2 delta) {
        base.OnDrag(delta);
    }

    public void ViewDetail() {
        GameUI_Mall.instance.LiBaoPanelView(data.itemId);
    }
}
