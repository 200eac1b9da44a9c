/*
 * Shows one system chat line by copying the given text into its label.
 */
using UnityEngine;

public class GameUI_Ctrl_ChatSystem : MonoBehaviour
{
    public int index;
    public UILabel label_Content;

    public void Init(string content)
    {
        label_Content.text = content;
    }
}
