/*
 * Shows the server's tips page in a web view placed over this panel, and closes the panel when the
 * web view is dismissed.
 */
using UnityEngine;

public class GameUI_Strategy : GameUI {

    private WebViewManager webView;

    private string stratergyUrl = NetBase.FirstUrl + "/cardnoticeserver/tip";

    public Transform LU;
    public Transform RD;

	public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        gameObject.SetActive (true);
	}

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void Close()
    {
        CloseUI(GameUIType.NONE);
    }

    void Start()
    {
        if (webView == null)
        {
            webView = gameObject.GetComponent<WebViewManager>();
        }
        Invoke("Show", 0.1f);
    }

    public void Show()
    {
        // Only LU's screen x and RD's screen y are used, truncated to whole pixels. They are
        // passed as both coordinate pairs, together with this object's name.
        Vector3 LUScreenPos = GameUI_MainManager.uiManager.uiCamera.WorldToScreenPoint(LU.position);
        Vector3 RDScreenPos = GameUI_MainManager.uiManager.uiCamera.WorldToScreenPoint(RD.position);
        int lux = (int)LUScreenPos.x;
        int rdy = (int)(RDScreenPos.y);
        webView.ShowWebViewByHou(stratergyUrl, lux, rdy, lux, rdy, gameObject.name);
    }

    public void OnWebViewDismiss(string res)
    {
        Close();
    }
}
