/*
 * Shows this panel and replays its scale tween from the start on every click.
 */
using UnityEngine;

public class GameUI_GameHaoYou : GameUI 
{
    public TweenScale scale;

    public void BeClick()
    {
        this.gameObject.SetActive(true);
        scale.Reset();
        scale.Play(true);
    }

}
