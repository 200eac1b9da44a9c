/*
 * Switches a direction marker between two looks. Active means full color, restarted alpha and
 * position tweens, and its collider on. Inactive means dimmed grey at 0.6 alpha, tweens stopped,
 * moved back to its local origin, and collider off.
 */
using UnityEngine;

public class GameUI_Ctrl_TeamDir : MonoBehaviour
{
    public TweenAlpha alphaEff;
    public TweenPosition posEff;
    private bool avt;

	// Update is called once per frame
	void Update () {
	
	}

    public void SetState(bool val)
    {
        avt = val;
        if (!avt)
        {
            alphaEff.gameObject.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0.6f);
            alphaEff.enabled = false;
            posEff.enabled = false;
            this.transform.localPosition = Vector3.zero;
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            alphaEff.gameObject.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
            alphaEff.enabled = true;
            alphaEff.Reset();
            alphaEff.Play(true);
            posEff.enabled = true;
            posEff.Reset();
            posEff.Play(true);
            this.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }
    
}
