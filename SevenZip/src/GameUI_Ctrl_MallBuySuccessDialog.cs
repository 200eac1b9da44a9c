/*
 * Fades the purchase success dialog from opaque to clear each time it is enabled, taking one
 * second after a half-second delay. It hides the dialog when the tween calls OnFinish.
 */
using UnityEngine;

public class GameUI_Ctrl_MallBuySuccessDialog : MonoBehaviour
{
    public static GameUI_Ctrl_MallBuySuccessDialog Ins;

    public TweenAlpha dialogSuccess;
	void Awake()
	{
		Ins=this;
	}

    void OnEnable()
    {
        PlayAlpha();
    }

    public void PlayAlpha()
    {
        dialogSuccess.from = 1;
        dialogSuccess.to = 0.0f;

        dialogSuccess.delay = 0.5f;
        dialogSuccess.duration = 1f;
        dialogSuccess.eventReceiver = gameObject;
        dialogSuccess.callWhenFinished="OnFinish";
        // Reset rewinds the tween so each replay starts again from full opacity.
        dialogSuccess.Reset();
        dialogSuccess.Play(true);
    }

    void Update()
    {

    }

    void OnFinish()
    {
        gameObject.SetActive(false);
    }
}
