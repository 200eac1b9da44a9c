/*
 * Shows a texture in the Icon widget, or hides the widget.
 */
using UnityEngine;

public class GameUI_Icon_BonusItem : MonoBehaviour {

    public UITexture Icon;

    public void Insert(Texture tex, int count)
    {
        Icon.mainTexture = tex;
        Icon.gameObject.SetActive(true);
    }

    public void Clear()
    {
        Icon.gameObject.SetActive(false);
    }
	
}
