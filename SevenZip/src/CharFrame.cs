using UnityEngine;

/// <summary>
/// The anchors of a monster frame: over the head (bars, words), the body (hits), where skills are
/// launched from, and the feet (shadow, steps).
/// </summary>
public class CharFrame : MonoBehaviour
{
    public Transform HeadUp;
    public Transform BodyAnchor;
    public Transform LaunchAnchor;
    public Transform StepAnchor;
}
