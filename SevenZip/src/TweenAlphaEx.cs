using UnityEngine;

/// <summary>
/// Alpha tween that passes through a middle alpha (fade in then out, or the reverse): the first half
/// goes from "from" to "mid", the second from "mid" to "to". It sets every widget under this object.
/// </summary>
public class TweenAlphaEx : TweenAlpha
{
    public float mid = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float a = factor < 0.5f ? Mathf.Lerp(from, mid, factor * 2f) : Mathf.Lerp(mid, to, factor * 2f - 1f);
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; i++)
        {
            widgets[i].alpha = a;
        }
    }
}
