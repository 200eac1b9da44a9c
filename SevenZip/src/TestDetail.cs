/*
 * Shows the first child and replays the background scale tween on open; closing hides that child
 * and opens the linked team view.
 */
using UnityEngine;

public class TestDetail : MonoBehaviour {
    public TestTeam team;
    public TweenScale bg;
    public void Open()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        bg.Reset();
        bg.Play(true);
    }

    public void Close()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        team.Open();
    }
}
