using UnityEngine;

/// <summary>
/// The test team view that the test bag and detail panels hand back to.
/// </summary>
public class TestTeam : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
}
