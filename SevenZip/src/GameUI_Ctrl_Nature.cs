/*
 * One entry in a vertical drop-down: Open slides it from the head position down 50 units per
 * place, and Close slides it back. CloseOver then hides entries that rest at the head position,
 * except entry 1, which stays visible as the head.
 */
using UnityEngine;

public class GameUI_Ctrl_Nature : MonoBehaviour
{
    public GameObject kuang;
    public UILabel label;
    public UISprite bgSprite;
    public TweenPosition posTween;
    public int index;

    public void Init()
    {
        
    }

    public void Open()
    {
        gameObject.SetActive(true);
        posTween.enabled = true;
        posTween.from = Vector3.zero;
        // Entry 3 moves to y -100 in 0.06 s; entry 1 stays at zero with zero duration.
        posTween.to = new Vector3(0, -50*(index-1), 0);
        posTween.duration = (index - 1) * 0.03f;
        posTween.Reset();
        posTween.Play(true);
    }

    public void Close()
    {
        posTween.enabled = true;
        posTween.from = new Vector3(0, -50 * (index - 1), 0);
        posTween.to = Vector3.zero;
        posTween.Reset();
        posTween.Play(true);

        if (kuang != null)
            kuang.SetActive(false);
    }

    public void CloseOver()
    {
        if (gameObject.transform.localPosition == Vector3.zero && index != 1)
        {
            gameObject.SetActive(false);
        }
        else
        {
            if(kuang != null)
                kuang.SetActive(true);
        }
    }
}
