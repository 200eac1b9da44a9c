/*
 * Shows the first child panel with a scale tween on open; closing hides it and reopens the
 * TestTeam view.
 */
using UnityEngine;

public class TestBag : MonoBehaviour
{
    public TweenScale bg;
    public TestTeam team;
	public void Open()
    {
        bg.Reset();
        bg.Play(true);
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void Close()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        team.Open();
    }
}
