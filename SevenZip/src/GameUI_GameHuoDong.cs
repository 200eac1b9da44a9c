/*
 * Animates a popup frame and its icons. Opening grows the frame with a bounce tween and shows the
 * icons 0.6 seconds later; closing hides the icons, shrinks the frame and then deactivates it.
 * beOpen records the current state, and BeClick toggles between the two. The icon step releases
 * GameUI_MainManager.uiManager.beLock, and a click that cancels a pending icon step releases it
 * instead.
 */
using UnityEngine;

public class GameUI_GameHuoDong : GameUI 
{
    public TweenScale scale;

    public TweenScale[] icons;

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        Open();
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();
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

    private void BeClick()
    {
        if (beOpen)
        {
            beOpen = false;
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
            Invoke("IconAppear",0.6f);
        }
    }

    private void KuangOpen()
    {
        scale.gameObject.SetActive(true);
        scale.@from = new Vector3(1f,1f,1f);
        scale.to = new Vector3(430f,340f,1f);
        scale.method = UITweener.Method.BounceIn;
        scale.duration = 0.7f;
        scale.Reset();
        scale.Play(true);
    }

    private void KuangClose()
    {
        scale.to = new Vector3(1f, 1f, 1f);
        scale.@from = new Vector3(430f, 340f, 1f);
        scale.Reset();
        scale.Play(true);
        scale.method = UITweener.Method.Linear;
        scale.duration = 0.3f;
        beOpen = false;
        // The finish callback stays set after closing, so it also fires when a later open tween
        // ends; KuangCloseOver checks the target scale and deactivates the frame only after a
        // shrink.
        scale.callWhenFinished = "KuangCloseOver";
    }

    private void KuangCloseSoon()
    {
        scale.to = new Vector3(1f, 1f, 1f);
        scale.@from = new Vector3(430f, 340f, 1f);
        scale.Reset();
        scale.Play(true);
        scale.method = UITweener.Method.Linear;
        // Same shrink as KuangClose, with a near-instant duration.
        scale.duration = 0.01f;
        beOpen = false;
        scale.callWhenFinished = "KuangCloseOver";
    }

    private void IconAppear()
    {
        foreach (TweenScale o in icons)
        {
            o.gameObject.SetActive(true);
            o.Reset();
            o.Play(true);

        }
        GameUI_MainManager.uiManager.beLock = false;
    }

    private void IconDisAppear()
    {
        foreach (TweenScale o in icons)
        {
            o.gameObject.SetActive(false);
        }        
    }
    
    private void GachaIsOpen()
    {
        GameUI_CallBack.Instance.GameUIOpenOK();
    }

    private void KuangCloseOver()
    {
        if (scale.to.x == 1f)
        {
            scale.gameObject.SetActive(false);
        }
    }
}
