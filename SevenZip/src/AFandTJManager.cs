using UnityEngine;

/// <summary>
/// Install tracking (AppsFlyer and Tapjoy) that sits beside the Facebook channel managers.
/// </summary>
public class AFandTJManager : MonoBehaviour
{
}
