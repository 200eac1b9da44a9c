/*
 * Shows the object and plays its scale tween from the start on each click.
 */
using UnityEngine;

public class GameUI_GameYouJian : GameUI
{
    public TweenScale scale;


    public void BeClick()
    {
        gameObject.SetActive(true);
        scale.Reset();
        scale.Play(true);
    }

}
