/*
 * Runs an expand/collapse panel whose state is the inherited beOpen flag, which BeClick flips.
 * Opening grows a frame tween from unit scale to 425×270 with a 0.7 s bounce and shows the bubble
 * sprite. After 0.6 s IconAppear activates and plays every icon tween and clears the manager's
 * beLock. Closing hides the icons at once, shrinks the frame linearly over 0.3 s (0.01 s for
 * CloseSoon), and KuangCloseOver deactivates the frame when that shrink finishes.
 */
using UnityEngine;
public class GameUI_GameBeiBao : GameUI
{
    public TweenScale scale;
    public TweenScale[] icons;
    public UISprite qipao;

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        // OpenUI toggles instead of forcing open, so it collapses the panel if beOpen is already
        // true.
        BeClick();
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        IconDisAppear();
        KuangClose();
        beOpen = false;
        // Clearing nowType tells the shared manager that no UI is current after this panel closes.
        GameUI_MainManager.uiManager.nowType = GameUIType.NONE;
    }

    public void Open()
    {
        beOpen = true;
        KuangOpen();
        Invoke("IconAppear", 0.6f);
    }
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

    public void BeClick()
    {
        if (beOpen)
        {
            beOpen = false;
            // Closing within the 0.6 s delay cancels the pending IconAppear, so the beLock release
            // that IconAppear would have done happens here instead.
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
        scale.from = Vector3.one;
        scale.to = new Vector3(425, 270, 1);
        scale.callWhenFinished = "KuangOpenOver";
        scale.method = UITweener.Method.BounceIn;
        scale.duration = 0.7f;
        // Reset rewinds the tween to the new from value, so Play restarts the growth even if a
        // previous tween was mid-way.
        scale.Reset();
        scale.Play(true);
        qipao.enabled = true;
    }
    void KuangClose()
    {
        scale.to = Vector3.one;
        scale.from = new Vector3(425, 270, 1);
        scale.Reset();
        scale.Play(true);
        // The callback name, easing and duration are assigned after Play has already been called
        // on the tween.
        scale.callWhenFinished = "KuangCloseOver";
        scale.method = UITweener.Method.Linear;
        scale.duration = 0.3f;
        qipao.enabled = false;
        beOpen = false;
    }

    void KuangCloseSoon()
    {
        scale.to = Vector3.one;
        scale.from = new Vector3(425, 270, 1);
        scale.Reset();
        scale.Play(true);
        scale.callWhenFinished = "KuangCloseOver";
        scale.method = UITweener.Method.Linear;
        scale.duration = 0.01f;
        qipao.enabled = false;
        beOpen = false;
    }

    void KuangOpenOver()
    {

    }
    void KuangCloseOver()
    {
        // Only a shrink tween (to.x of 1) deactivates the frame, so a finish callback that arrives
        // after the panel was reopened leaves it visible.
        if (scale.to.x == 1)
        {
            scale.gameObject.SetActive(false);
        }
    }

    void IconAppear()
    {
        foreach (TweenScale var in icons)
        {
            var.gameObject.SetActive(true);
            var.Reset();
            var.Play(true);
        }
        GameUI_MainManager.uiManager.beLock = false;
    }
    void IconDisAppear()
    {
        foreach (TweenScale var in icons)
        {
            // Icons vanish instantly on close; only the appearance is animated.
            var.gameObject.SetActive(false);
        }
    }

    void BookUIIsOpen()
    {
        GameUI_CallBack.Instance.GameUIOpenOK();
    }

}
