/*
 * Shows a dialog whose layout and text come from the static `conType` and `infoText`, which are
 * read by `Init` during `Awake`. They must be set before the dialog object is created. `ALL` shows
 * confirm and cancel, and `CENTER` shows one central button. `SHOW` is a button-free notice that
 * fades in over 0.3 s, waits 0.5 s, fades out over 0.5 s, and then closes itself. Button clicks
 * run their subscribed callback first and then destroy the dialog.
 */
using System;
using UnityEngine;

public class GameUI_Confirm : GameUI
{
	public static GameUI_Confirm Ins;
	/// <summary>
	/// Static, so the last value set stays for the next dialog unless it is changed.
	/// </summary>
	public static GameConfirmType conType;
	public static string infoText;

	public GameObject confirm;
	public GameObject cancel;
	public GameObject centerConfirm;
	public UILabel info;
    public GameObject bg;
    public TweenAlpha alpha;

    public delegate void ClickConfirmCallBack();
    public event ClickConfirmCallBack clickConfirmCallBack;

    public delegate void ClickCancelCallBack();
    public event ClickCancelCallBack clickCancelCallBack;
    
    private void Awake ()
	{
		Ins = this;
		Init();
	}

	private void Clear()
	{
		confirm = null;
		cancel = null;
		centerConfirm = null;
		info = null;
        bg = null;
        alpha = null;
	}

	private void Start ()
	{

	}

	/// <summary>
	/// Any `conType` other than the three cases leaves the buttons and the background scale as the
	/// prefab set them.
	/// </summary>
	public override void Init()
    {
        info.text = infoText;
        switch (conType)
        {
            case GameConfirmType.ALL:
                confirm.SetActive(true);
                cancel.SetActive(true);
                centerConfirm.SetActive(false);
                bg.gameObject.transform.localScale = new Vector3(526, 384, 1);
                break;

            case GameConfirmType.CENTER:
                confirm.SetActive(false);
                cancel.SetActive(false);
                centerConfirm.SetActive(true);
                bg.gameObject.transform.localScale = new Vector3(526, 384, 1);
                break;

            case GameConfirmType.SHOW:
                confirm.SetActive(false);
                cancel.SetActive(false);
                centerConfirm.SetActive(false);
                bg.gameObject.transform.localScale = new Vector3(400, 130, 1);
                Appear();
                break;
        }
    }

	public override void OpenUI(GameUIType _type)
	{
		gameObject.transform.GetChild(0).gameObject.SetActive(true);
	}

	/// <summary>
	/// `Destroy` takes effect at the end of the frame, so `Clear` can still run afterwards. Unused
	/// assets are then unloaded and a garbage collection is forced.
	/// </summary>
	public override void CloseUI(GameUIType type)
	{
		Destroy(gameObject);
		Clear();

		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	public void SetInfo(string val){info.text = val;}
	public void SetConfirmBtnState(bool state){confirm.SetActive(state);}
	public void SetCancelBtnState(bool state){cancel.SetActive(state);}
	public void SetCenterConfirmState(bool state){centerConfirm.SetActive(state);}

    public void ClickConfirm()
    {
        if (clickConfirmCallBack != null)
        {
            clickConfirmCallBack();
        }
        CloseUI(GameUIType.NONE);
    }

    public void ClickCancel()
    {
        if (clickCancelCallBack != null)
        {
            clickCancelCallBack();
        }
        CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// Detaches every subscriber, one delegate from the invocation list at a time, so later clicks
    /// invoke no earlier handlers.
    /// </summary>
    public void ClearAllEvent()
    {
        if (clickConfirmCallBack != null)
        {
            Delegate[] delegates = clickConfirmCallBack.GetInvocationList();
            for (int i = 0; i < delegates.Length; ++i)
            {
                clickConfirmCallBack -= delegates[i] as ClickConfirmCallBack;
            }
        }

        if (clickCancelCallBack != null)
        {
            Delegate[] delegates = clickCancelCallBack.GetInvocationList();
            for (int i = 0; i < delegates.Length; ++i)
            {
                clickCancelCallBack -= delegates[i] as ClickCancelCallBack;
            }
        }
    }

    /// <summary>
    /// When the fade-in finishes, the tween calls `DisAppear` on this object by name. That call
    /// chains to `Over`.
    /// </summary>
    public void Appear()
    {
        alpha.enabled = true;
        alpha.from = 0;
        alpha.to = 1;
        alpha.duration = 0.3f;
        alpha.Reset();
        alpha.Play(true);
        alpha.eventReceiver = gameObject;
        alpha.callWhenFinished = "DisAppear";
    }

    public void DisAppear()
    {
        alpha.enabled = true;
        alpha.from = 1;
        alpha.to = 0;
        alpha.delay = 0.5f;
        alpha.duration = 0.5f;
        alpha.Reset();
        alpha.Play(true);
        alpha.eventReceiver = gameObject;
        alpha.callWhenFinished = "Over";
    }

    /// <summary>
    /// The tween is destroyed before closing. `CloseUI` then destroys the whole dialog.
    /// </summary>
    public void Over()
    {
        Destroy(alpha);
        CloseUI(GameUIType.NONE);
    }
}
