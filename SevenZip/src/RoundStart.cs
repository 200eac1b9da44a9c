using UnityEngine;

/// <summary>
/// The "round start" banner: shown for ShowTime seconds.
/// </summary>
public class RoundStart : HxSingleMono<RoundStart>
{
    public GameObject TRoot;
    public float ShowTime = 1f;
    public Echo DelaySystem = new Echo(Echo.THREAD.Single);

    void Update()
    {
        DelaySystem.Read();
    }

    public void Open()
    {
        TRoot.SetActive(true);
        DelaySystem.Add(new Echo.Msg(Close), ShowTime);
    }

    void Close()
    {
        TRoot.SetActive(false);
    }
}
