/*
 * Shows one chat message. Init compares the sender name with the local player's name, shows either
 * the self layout or the other-player layout, and fills that layout's name, text and role
 * portrait. The sender name is kept so ClickDisplayInfo can ask the chat panel to look that player
 * up.
 */
using System;
using UnityEngine;

public class GameUI_Ctrl_Chat : MonoBehaviour
{
    public int index;
    public GameObject root_Other;
    public GameObject root_Self;
    public UITexture tx_Other_Icon;
    public UITexture tx_Self_Icon;
    public UILabel label_Other_Name;
    public UILabel label_Self_Name;
    public UILabel label_Other_Content;
    public UILabel label_Self_Content;

    private string playerName;

    private void OnDestroy()
    {
        tx_Other_Icon = null;
        tx_Self_Icon = null;
    }

    public void Init(ServerChatCtrl ctrl)
    {
        playerName = ctrl.name;
        // This is an exact string match, and a null sender name throws here.
        if (playerName.Equals(GamePlayer.Instance.data.playerName))
        {
            root_Other.SetActive(false);
            root_Self.SetActive(true);
            label_Self_Name.text = ctrl.name;
            label_Self_Content.text = ctrl.content;
            // The portrait key is the role type followed by "_Icon", so role type 3 loads
            // "3_Icon".
            tx_Self_Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(ctrl.roleType + "_Icon");
        }
        else
        {
            root_Other.SetActive(true);
            root_Self.SetActive(false);
            label_Other_Name.text = ctrl.name;
            label_Other_Content.text = ctrl.content;
            tx_Other_Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(ctrl.roleType + "_Icon");
        }
    }

    void ClickDisplayInfo()
    {
        GameUI_Chat.Ins.SearchPlayer(playerName);
    }
}
