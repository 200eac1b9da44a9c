/*
 * Switches a tab sprite between its chosen and normal sprite names. Choosing also raises the depth
 * from 1 to 3 so the tab draws over lower-depth widgets.
 */
using UnityEngine;

public class GameUI_Ctrl_BiaoQian : MonoBehaviour {



    public UISprite biaoQianSprite;


    public void Choose()
    {
        biaoQianSprite.spriteName = "Ctrl_All_BiaoQian_Choose";
        biaoQianSprite.depth = 3;
    }
    public void UnChoose()
    {
        biaoQianSprite.spriteName = "Ctrl_All_BiaoQian_Nor";
        biaoQianSprite.depth = 1;
    }

    public void Clear()
    {
        biaoQianSprite = null;
    }

}
