/*
 * Holds the widgets for one friend row: icon, name and login-time labels, and three mail sprites.
 */
using UnityEngine;

public class GameUI_Ctrl_CatFriendCtrl : MonoBehaviour {

    public UITexture icon;
    public UILabel playerName;
    public UILabel loginTime;
    public UISprite mailSprite;
    public UISprite mailSprite_1;
    public UISprite mailSprite_2;

    public void Init()
    {
    }
}
