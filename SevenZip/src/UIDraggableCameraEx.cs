using UnityEngine;

/// <summary>
/// Camera moved by dragging (UIDragCameraEx forwards presses, drags and scrolls to it). After the
/// press ends it keeps sliding by the momentum the drag built up, slowing to a stop.
/// </summary>
public class UIDraggableCameraEx : IgnoreTimeScale
{
    // Drag delta to camera movement; it is applied negated so the map follows the finger.
    public Vector2 scale = Vector2.one;
    public float scrollWheelFactor = 0f;
    public float momentumAmount = 35f;

    bool mPressed = false;
    Vector2 mMomentum = Vector2.zero;
    float mScroll = 0f;

    public void Press(bool isPressed)
    {
        mPressed = isPressed;
        if (isPressed)
        {
            // A new press stops any slide still going.
            mMomentum = Vector2.zero;
            mScroll = 0f;
        }
    }

    public void Drag(Vector2 delta)
    {
        Vector2 offset = Vector2.Scale(delta, -scale);
        transform.localPosition += new Vector3(offset.x, offset.y, 0f);
        mMomentum = Vector2.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
    }

    public void Scroll(float delta)
    {
        if (enabled && NGUITools.GetActive(gameObject))
        {
            // Scrolling the other way cancels what is left of the last scroll.
            if (Mathf.Sign(mScroll) != Mathf.Sign(delta)) mScroll = 0f;
            mScroll += delta * scrollWheelFactor;
        }
    }

    void Update()
    {
        float delta = UpdateRealTimeDelta();
        if (mPressed) return;

        mMomentum += scale * (-mScroll * 0.05f);
        mScroll = Mathf.Lerp(mScroll, 0f, SpringLerp(20f, delta));

        // Each frame moves by the part of the momentum that decays away, so a slide covers the
        // whole momentum in total.
        if (mMomentum.magnitude > 0.01f)
        {
            Vector2 before = mMomentum;
            mMomentum = Vector2.Lerp(mMomentum, Vector2.zero, SpringLerp(9f, delta));
            Vector2 move = before - mMomentum;
            transform.localPosition += new Vector3(move.x, move.y, 0f);
        }
        else
        {
            mMomentum = Vector2.zero;
            mScroll = 0f;
        }
    }

    /// <summary>
    /// How far a spring of this strength closes a gap in deltaTime seconds (0 to 1), the same
    /// whatever the frame rate.
    /// </summary>
    static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        return 1f - Mathf.Pow(1f - 0.001f * strength, deltaTime * 1000f);
    }
}
