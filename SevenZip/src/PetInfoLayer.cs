using UnityEngine;

/// <summary>
/// The UI layer that holds the fighters' bars.
/// </summary>
public class PetInfoLayer : HxSingleMono<PetInfoLayer>
{
    public GameObject pMonInfo;

    /// <summary>
    /// A new bar for the ghost, on this layer.
    /// </summary>
    public MonInfo HPLock(Ghost ghost)
    {
        GameObject go = Instantiate(pMonInfo) as GameObject;
        go.transform.parent = transform;
        go.name = ghost.Name;
        return go.GetComponent<MonInfo>();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
