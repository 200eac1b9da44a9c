/*
 * A toggleable selection mark whose selected state is simply whether the tag sprite is enabled.
 * CheckTag flips that state.
 */
using UnityEngine;

public class GameUI_Ctrl_ChooseTag : MonoBehaviour
{
    public UISprite tag;
    public bool BeChoose { get { return tag.enabled; } }
    public QuType quailty;

    public void AddTag()
    {
        tag.enabled = true;
    }

    public void RemoveTag()
    {
        tag.enabled = false;
    }

    public void CheckTag()
    {
        if (BeChoose)
            RemoveTag();
        else
            AddTag();
    }

    public void Clear()
    {
        // After Clear, tag is null, and every other member throws until a new sprite is assigned.
        tag = null;
    }
}
