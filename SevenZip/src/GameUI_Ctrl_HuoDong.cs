/*
 * Marks one activity entry as chosen or not by swapping its background sprite and scaling it to
 * 1.2 on x and y, or back to 1.
 */
using UnityEngine;

public class GameUI_Ctrl_HuoDong : MonoBehaviour {

	public UISprite sprite_BG;

    public int index;   //位置下标

    void OnDestroy()
    {
        this.sprite_BG = null;
    }

    public void OnChoose()
    {
        sprite_BG.spriteName = "BG_Choose";
        this.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
    }

    public void OnUnChoose()
    {
        sprite_BG.spriteName = "BG_NoChoose";
        this.transform.localScale = Vector3.one;
    }
}
