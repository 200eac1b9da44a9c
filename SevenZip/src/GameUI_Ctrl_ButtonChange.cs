/*
 * Nor and Hide set the button's sprite to the name stored in nor or hide respectively.
 */
using UnityEngine;

public class GameUI_Ctrl_ButtonChange : MonoBehaviour
{
    public UISprite button;
    public string nor;
    public string hide;

    public void Nor()
    {
        button.spriteName = nor;

    }

    public void Hide()
    {
        button.spriteName = hide;
    }
}
