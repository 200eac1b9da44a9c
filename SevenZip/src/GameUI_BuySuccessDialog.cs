/*
 * Shows a purchase-success popup that fades away by itself. Start opens the UI and OpenUI starts
 * the alpha tween. When the tween ends, OnFinish hides the object and calls CloseUI, which
 * releases atlases, destroys the object and unloads assets.
 */
using UnityEngine;

public class GameUI_BuySuccessDialog : GameUI
{
    public static GameUI_BuySuccessDialog Ins;
    /// <summary>
    /// 购买道具 成功对话框
    /// </summary>
    public TweenAlpha dialogSuccess;

    void Awake()
    {
        Ins=this;
    }

    void Start()
    {
        OpenUI(GameUIType.NONE);
    }

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        PlayAlpha();
    }
    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);

        GameTools.ReleaseAtlas(gameObject);

        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    public override void InitCallBack()
    {
        base.InitCallBack();
  
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
    }
    /// <summary>
    /// 处理透明度
    /// </summary>
    public void PlayAlpha()
    {
        dialogSuccess.from = 1f;
        dialogSuccess.to = 0f;
        dialogSuccess.delay = 0.5f;
        dialogSuccess.duration = 1f;
        // The tween calls the method named in callWhenFinished on eventReceiver, so OnFinish has
        // to keep that exact name. The fade goes from 1 to 0 over 1 second after a 0.5 second
        // delay.
        dialogSuccess.eventReceiver = gameObject;
        dialogSuccess.callWhenFinished = "OnFinish";
        // Reset before Play restarts the fade from full opacity.
        dialogSuccess.Reset();
        dialogSuccess.Play(true);
    }
    void OnFinish()
    {
        gameObject.SetActive(false);
        CloseUI(GameUIType.NONE);
    }
}
