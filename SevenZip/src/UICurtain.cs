using UnityEngine;

/// <summary>
/// Full-screen curtain of the battle scenes: a black or white flash that fades away, and a glass
/// cover shown while the battlefield is being swapped in.
/// </summary>
public class UICurtain : HxSingleMono<UICurtain>
{
    public enum Type
    {
        Black,
        White,
    }

    public UITexture Curtain;
    public TweenAlpha CurtainFade;
    public GameObject Glass;

    /// <summary>
    /// Shows the curtain in the given colour at full strength and fades it out.
    /// </summary>
    public void Open(Type type)
    {
        Curtain.color = type == Type.Black ? Color.black : Color.white;
        Curtain.gameObject.SetActive(true);
        CurtainFade.from = 1f;
        CurtainFade.to = 0f;
        CurtainFade.onFinished = OnCurtainFadeOver;
        CurtainFade.Reset();
        CurtainFade.Play(true);
    }

    void OnCurtainFadeOver(UITweener tween)
    {
        Curtain.gameObject.SetActive(false);
    }

    public void ShowGlass()
    {
        Glass.SetActive(true);
    }

    public void HideGlass()
    {
        Glass.SetActive(false);
    }
}
