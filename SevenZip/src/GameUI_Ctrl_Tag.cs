/*
 * Pulses a tag with a scale tween. AddTag grows it from 1 to 1.2 and RemoveTag shrinks it back,
 * each restarting the TweenScale that must sit on the same object.
 */
using UnityEngine;

public class GameUI_Ctrl_Tag : MonoBehaviour {
    public UISprite bg;
    public GameTagType type;

    public void AddTag()
    {
        TweenScale scale = gameObject.GetComponent<TweenScale>();
        scale.from = new Vector3(1f, 1f, 1f);
        scale.to = new Vector3(1.2f, 1.2f, 1.2f);
        scale.Reset();
        scale.Play(true);
    }

    public void RemoveTag()
    {
        TweenScale scale = gameObject.GetComponent<TweenScale>();
        scale.from = new Vector3(1.2f, 1.2f, 1.2f);
        scale.to = new Vector3(1f, 1f, 1f);
        scale.Reset();
        scale.Play(true);
    }
}
