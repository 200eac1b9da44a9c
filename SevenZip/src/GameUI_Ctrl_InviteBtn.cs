/*
 * Sets one invite reward button from its fields: claimable and not yet claimed shows a green
 * clickable Get button, while claimed or not yet reached shows a grey disabled button.
 */
using UnityEngine;

public class GameUI_Ctrl_InviteBtn : MonoBehaviour {

    public UISprite btn;
    public UILabel btn_label;
    public BoxCollider collide;

    public int needCount;
    public int nowCount;
    public bool haveGet;
    public bool canGet;

    public void Init()
    {
        if (canGet)
        {
            // haveGet only matters when canGet is true.
            if (haveGet)
            {
                btn.spriteName = "All_Btn_Gray";
                btn_label.text = "Claimed";
                collide.enabled = false;
            }
            else
            {
                btn.spriteName = "All_Btn_Green";
                btn_label.text = "Get";
                collide.enabled = true;
            }
        }
        else
        {
            btn.spriteName = "All_Btn_Gray";
            // Shows how many people are still missing; needCount 5 and nowCount 3 gives
            // "Lack2people".
            btn_label.text = "Lack" + (needCount - nowCount).ToString() + "people";
            collide.enabled = false;
        }
    }
}
