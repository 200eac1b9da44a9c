using UnityEngine;

/// <summary>
/// One piece of battle ground; the sides stand and the camera looks at PathAnchor.
/// </summary>
public class LandFrame : MonoBehaviour
{
    public Transform PathAnchor;
}
