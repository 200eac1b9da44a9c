using UnityEngine;

/// <summary>
/// One friend request entry of the player info screen, kept there by role id.
/// </summary>
public class RequestInfo_ChildUI : MonoBehaviour
{
}
