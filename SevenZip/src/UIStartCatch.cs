using UnityEngine;

/// <summary>
/// Shown once the server has taken a won capture fight: the catch starts.
/// </summary>
public class UIStartCatch : HxSingleMono<UIStartCatch>
{
    public GameObject TRoot;

    public void Open()
    {
        TRoot.SetActive(true);
    }
}
