/*
 * Animates one main-menu icon. After rotateDelayTime it activates and plays a rotation tween;
 * IconAppear separately fades in the alpha child.
 */
using UnityEngine;

public class GameUI_Ctrl_MainMenuIconAppear : MonoBehaviour
{
	public IconAppearDir dir;
	public TweenAlpha alphaEff;
	public TweenRotation rotateEff;
	public float rotateDelayTime;
	public int index;
	
	public void AnimationPlay()
	{
		Invoke("PlayRotate", rotateDelayTime);
	}
	public void PlayRotate()
	{
		gameObject.SetActive(true); 
		alphaEff.gameObject.SetActive(false);
		rotateEff.enabled = true;
		rotateEff.Reset();
		rotateEff.Play(true);
	}
	public void IconAppear()
	{
		alphaEff.gameObject.SetActive(true);
		alphaEff.enabled = false;
		alphaEff.Reset();
		alphaEff.Play(true);
	}
    public void Close()
    {
		// Cancels a pending PlayRotate so the icon does not reactivate after it has closed.
		CancelInvoke();
		rotateEff.enabled = false;
		gameObject.SetActive(false);
    }
}
