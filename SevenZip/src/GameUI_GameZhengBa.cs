/*
 * Toggles a popup frame. Opening bounces the frame from scale 1 to 425 by 270 over 0.7 s and shows
 * the icons 0.6 s later; closing hides the icons at once and shrinks the frame. beOpen tracks the
 * state. IconAppear releases the main manager's beLock; a close before it fires cancels it and
 * releases the lock itself.
 */
using UnityEngine;

/// <summary>
/// 这个类做正罢的界面的特殊处理
/// </summary>
public class GameUI_GameZhengBa : GameUI
{
    public TweenScale scale;
    public TweenScale[] icons;
    public UISprite qipao;

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        BeClick();
    }


    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        IconDisAppear();
        KuangClose();
        beOpen = false;
        // Closing also resets the main manager's current UI type to NONE.
        GameUI_MainManager.uiManager.nowType = GameUIType.NONE;
    }

    public void Open()
    {
        beOpen = true;
        KuangOpen();
        // The icons appear 0.6 s later, shortly before the 0.7 s bounce ends.
        Invoke("IconAppear", 0.6f);
    }

    /// <summary>
    /// 关闭正罢
    /// </summary>
    public void Close()
    {
        beOpen = false;
        IconDisAppear();
        KuangClose();
    }

    public void CloseSoon()
    {
        beOpen = false;
        IconDisAppear();
        KuangCloseSoon();
    }

    /// <summary>
    /// 点击之
    /// </summary>
    public void BeClick()
    {
        if (beOpen)
        {
            beOpen = false;
            // IconAppear is pending, so it won't run now; the lock it would release is released
            // here instead.
            if (IsInvoking("IconAppear"))
            {
                CancelInvoke("IconAppear");
                GameUI_MainManager.uiManager.beLock = false;
            }
            IconDisAppear();
            KuangClose();
        }
        else
        {
            beOpen = true;
            KuangOpen();
            Invoke("IconAppear", 0.6f);
        }
    }

    void KuangOpen()
    {
        scale.gameObject.SetActive(true);
        scale.from = new Vector3(1, 1, 1);
        scale.to = new Vector3(425, 270, 1);
        scale.callWhenFinished = "KuangOpenOver";
        scale.method = UITweener.Method.BounceIn;
        scale.duration = 0.7f;
        scale.Reset();
        scale.Play(true);
        qipao.enabled = true;
    }

    void KuangClose()
    {
        scale.to = new Vector3(1, 1, 1);
        scale.from = new Vector3(425, 270, 1);
        scale.Reset();
        scale.Play(true);
        scale.callWhenFinished = "KuangCloseOver";
        scale.method = UITweener.Method.Linear;
        scale.duration = 0.3f;
        qipao.enabled = false;
        beOpen = false;
    }

    void KuangCloseSoon()
    {
        scale.to = new Vector3(1, 1, 1);
        scale.from = new Vector3(425, 270, 1);
        scale.Reset();
        scale.Play(true);
        scale.callWhenFinished = "KuangCloseOver";
        scale.method = UITweener.Method.Linear;
        // The 0.01 s duration makes this close almost instant, unlike the 0.3 s in KuangClose.
        scale.duration = 0.01f;
        qipao.enabled = false;
        beOpen = false;
    }

    void KuangOpenOver()
    {
    }
    void KuangCloseOver()
    {
        // The open tween targets x 425 and both closes target 1, so the frame is hidden only after
        // a close.
        if (scale.to.x == 1)
        {
            scale.gameObject.SetActive(false);
        }
    }

    void IconAppear()
    {
        foreach (TweenScale item in icons)
        {
            item.gameObject.SetActive(true);
            item.Reset();
            item.Play(true);
        }
        GameUI_MainManager.uiManager.beLock = false;
    }
    void IconDisAppear()
    {
        foreach (TweenScale item in icons)
        {
            item.gameObject.SetActive(false);
        }
    }

}
