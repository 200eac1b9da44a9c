using UnityEngine;

/// <summary>
/// Black cover over the camera when the opening scene starts, faded away so the scene appears
/// out of black.
/// </summary>
public class TitleFadeCameraCtrl : MonoBehaviour
{
    public static TitleFadeCameraCtrl Instance;

    public TweenAlpha ta_Fade;
    public float fadeTime = 1f;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
        ta_Fade = null;
    }

    public void FadeOutTitleCamera()
    {
        ta_Fade.gameObject.SetActive(true);
        ta_Fade.from = 1f;
        ta_Fade.to = 0f;
        ta_Fade.duration = fadeTime;
        ta_Fade.onFinished = FadeOutOver;
        ta_Fade.Reset();
        ta_Fade.Play(true);
    }

    void FadeOutOver(UITweener tween)
    {
        ta_Fade.gameObject.SetActive(false);
    }
}
