using UnityEngine;

/// <summary>
/// End of the first tutorial fight: the rival team flies off.
/// </summary>
public class RocketTeamFly : HxSingleMono<RocketTeamFly>
{
    public GameObject TRoot;
    public Animation MyAnimation;

    public void Ready()
    {
        TRoot.SetActive(true);
        MyAnimation.Play();
    }
}
