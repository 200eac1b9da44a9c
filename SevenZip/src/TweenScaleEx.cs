using UnityEngine;

/// <summary>
/// Scale tween that passes through a middle scale, so a pop can swell past its end size and settle
/// back: the first half goes from "from" to "mid", the second from "mid" to "to".
/// </summary>
public class TweenScaleEx : TweenScale
{
    public Vector3 mid = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (factor < 0.5f)
        {
            transform.localScale = Vector3.Lerp(from, mid, factor * 2f);
        }
        else
        {
            transform.localScale = Vector3.Lerp(mid, to, factor * 2f - 1f);
        }
    }
}
