using UnityEngine;

/// <summary>
/// The battle's speed: Online runs the field at Scale, Clear puts time back to normal.
/// </summary>
public class TimerScaler : HxSingleMono<TimerScaler>
{
    public float Scale = 1f;

    public void Online()
    {
        Time.timeScale = Scale;
    }

    /// <summary>
    /// The first (tutorial) fight always runs at normal speed.
    /// </summary>
    public void FirstOnline()
    {
        Scale = 1f;
        Online();
    }

    public void Clear()
    {
        Time.timeScale = 1f;
    }
}
