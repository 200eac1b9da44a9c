using UnityEngine;

/// <summary>
/// Position tween that bends through a middle point: the path is the quadratic curve from "from"
/// to "to" that passes "mid" half way (mid halfway between the ends gives a straight line).
/// </summary>
public class TweenPositionEx : TweenPosition
{
    public Vector3 mid;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float inv = 1f - factor;
        Vector3 control = mid * 2f - (from + to) * 0.5f;
        transform.localPosition = from * (inv * inv) + control * (2f * inv * factor) + to * (factor * factor);
    }
}
