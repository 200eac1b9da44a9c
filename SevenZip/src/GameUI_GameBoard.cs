/*
 * Shows a notice web page in a native web view whose position comes from the screen positions of
 * two marker transforms. Start finds the WebViewManager and waits 0.1 s before Show. Dismissing
 * the view or closing the UI destroys the object, unloads unused assets and reports CloseBoard to
 * GameUI_CallBack.
 */
using UnityEngine;
public class GameUI_GameBoard : GameUI
{
    private WebViewManager webView;
    private string boardUrl = NetBase.FirstUrl + "/cardnoticeserver/notice";

    public Transform LU;
    public Transform RD;

    /// <summary>
    /// Awake sets this static to the most recently awakened board.
    /// </summary>
    public static GameUI_GameBoard ins;
    void Awake()
    {
        ins = this;
        PlayerUIAnimation();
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
        Vector3 p1 = GameUI_MainManager.uiManager.uiCamera.WorldToScreenPoint(LU.position);
        Vector3 p2 = GameUI_MainManager.uiManager.uiCamera.WorldToScreenPoint(RD.position);

        // X comes from the LU marker and Y from the RD marker, both converted with the UI camera;
        // the same pair is passed twice to the web view call.
        int X = (int)p1.x;
        int Y = (int)p2.y;

        webView.ShowWebViewByHou(boardUrl, X, Y, X, Y, gameObject.name);
    }

    public void OnWebViewDismiss(string res)
    {
        // The res argument is ignored; any dismissal closes the board.
        Close();
    }

    #region 公用

    /// <summary>
    /// 打开客户端UI
    /// </summary>
    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    /// <summary>
    /// 关闭客户端UI
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        // CloseUI skips base.CloseUI and only runs Close.
        Close();
    }
    #endregion


    public delegate void CloseBoardCallBack();
    public event CloseBoardCallBack closeBoardCallBack;

    public void Close()
    {
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        GameUI_CallBack.Instance.CloseBoard();
    }

}
