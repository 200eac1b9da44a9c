using UnityEngine;

/// <summary>
/// Position tween that bends through a middle point: the path is the quadratic curve from "from"
/// to "to" pulled toward "mid" (mid halfway between the ends gives a straight line).
/// </summary>
public class TweenPositionEx : TweenPosition
{
    public Vector3 mid;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float inv = 1f - factor;
        transform.localPosition = from * (inv * inv) + mid * (2f * inv * factor) + to * (factor * factor);
    }
}
