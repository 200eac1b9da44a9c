using UnityEngine;

/// <summary>
/// The node of a monster frame that holds the body model.
/// </summary>
public class BodyFrame : MonoBehaviour
{
}
