using UnityEngine;

/// <summary>
/// One found player on the friend search screen, with buttons to ask them as a friend or to write
/// to them.
/// </summary>
public class SearchFriendChildUI : MonoBehaviour
{
    public UITexture tx_Icon;
    public UILabel label_Name;
    public UILabel label_Level;
    public UISprite sprite_Sex;

    public int playerID = -1;
    private string playerName = string.Empty;
    private int roleType;

    void OnDestroy()
    {
        tx_Icon = null;
        sprite_Sex = null;
    }

    public void InitData(ServerFriendCtrl friend)
    {
        playerID = friend.playerId;
        playerName = friend.name;
        roleType = friend.roleType;
        label_Name.text = friend.name;
        label_Level.text = friend.level.ToString();
        // A gender of 0 picks "nv" and any other value picks "nan".
        sprite_Sex.spriteName = friend.gender == 0 ? "nv" : "nan";
        sprite_Sex.MakePixelPerfect();
        SetIcon(playerID.ToString());
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the photo of the player's role type.
    /// </summary>
    public void SetIcon(string roleId)
    {
        tx_Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(roleType.ToString() + "_Icon");
    }

    void ClickAddFriend()
    {
        GameUI_GameSearchFriend.Ins.ClickAddFriend(playerID, playerName);
    }

    void ClickSendMessage()
    {
        GameUI_GameSearchFriend.Ins.ClickSendMessage(playerID.ToString());
    }
}
