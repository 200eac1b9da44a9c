/*
 * Runs the intro logo sequence. LogoAppear shows the logo, and 0.3 s later Shake_Blank shows the
 * overlay in black. 0.02 s after that the overlay turns white and shakeEff replays. AllEffOver
 * waits one second, then drops the references and starts AllStartInitNew.
 */
using UnityEngine;

public class GameUI_Ctrl_Story : MonoBehaviour 
{
    public float logoAppearTime;
    public TweenAlpha shakeEff;
    public TweenScale logo;
    public UITexture shake;

    private bool ifCanClick = false;

	void Start () 
    {
        InitData.Instance.GetGUIDNew();
	}

    public void LogoAppear() 
    {
        logo.gameObject.SetActive(true);
        // Invoke looks methods up by name, so renaming these steps breaks the chain.
        Invoke("Shake_Blank", 0.3f);
    }

    public void AllEffOver() 
    {
        Invoke("AllEffOverInvoke", 1f);
    }

    public void AllEffOverInvoke() 
    {
        ifCanClick = true;
        Clear();
        InitData.Instance.AllStartInitNew();
    }

    public void Shake_Blank()
    {
        shake.gameObject.SetActive(true);
        shake.color = new Color(0f, 0f, 0f, 1f);
        Invoke("Shake_White", 0.02f);
    }

    public void Shake_White() 
    {
        shake.color = new Color(1f, 1f, 1f, 1f);
        shakeEff.enabled = true;
        shakeEff.Reset();
        shakeEff.Play(true);
    }

    public void Clear() 
    {
        shakeEff = null;
        logo = null;
        shake = null;
    }
}
