/*
 * Applies one action to every tag in the assigned array. Init deselects all tags, ChooseAll
 * selects all of them, and Clear drops each tag's sprite reference.
 */
using UnityEngine;

public class GameUI_Ctrl_ChooseTagManager : MonoBehaviour
{
    public GameUI_Ctrl_ChooseTag[] tags;

    public void Init()
    {
        foreach (var v in tags)
            v.RemoveTag();
    }

    public void ChooseAll()
    {
        foreach (var v in tags)
            v.AddTag();
    }

    public void Clear()
    {
        for (int i = 0; i < tags.Length; i++)
        {
            tags[i].Clear();
        }
    }
}
