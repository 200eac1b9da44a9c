/*
 * Shows a stranger card during exploration, with photo, name, signature and gender icon, and sends
 * a friend action to ServerFriend. If that player has already asked to be friends, the click
 * accepts the request; if not, it sends a new one. Each reply handler removes itself from the
 * ServerFriend callback, shows a notice and hides the card.
 */
using UnityEngine;
public class GameUI_Ctrl_Explore_Friend : MonoBehaviour
{
    public UITexture player_Icon;
    public UILabel player_Name;
    public UILabel player_Signature;
    public UISprite player_Sex;

    /// <summary>
    /// Set by Init; both friend requests sent on click use it.
    /// </summary>
    private int playerId;
    /// <summary>
    /// 卸载资源
    /// </summary>
    void OnDestroy()
    {
        player_Icon=null;
        player_Sex=null;
    }
    /// <summary>
    /// 初始化陌生人UI
    /// </summary>
    /// <param name="ctrl"></param>
    public void Init(ServerFriendCtrl ctrl)
    {
        player_Icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(ctrl.roleType.ToString() + "_Icon");
        player_Name.text = ctrl.name;
        player_Signature.text = ctrl.signature;
        this.playerId=ctrl.playerId;
        // Gender 1 chooses the "nan" sprite, and any other value chooses "nv". MakePixelPerfect
        // then sizes the sprite to match it.
        player_Sex.spriteName = ctrl.gender == 1 ? "nan" : "nv";
        player_Sex.MakePixelPerfect();
    }
    /// <summary>
    /// 点击添加好友
    /// </summary>
    public void ClickAddFriend()
    {
        // Accepting happens only when a request from this player exists and its status is
        // OTHERAPPLY; in every other case a new friend request is sent.
        if (ServerFriend.Instance.dic_Friends_Request.ContainsKey(playerId) && ServerFriend.Instance.dic_Friends_Request[playerId].status == (int)FriendStatus.OTHERAPPLY)
        {
            ServerFriend.Instance.AgreeFriend(playerId);
            // The handler is removed before it is added, so repeated clicks before the reply keep
            // a single copy.
            ServerFriend.Instance.serverAgreeFriendOKCallBack -= AgreeFriendOK;
            ServerFriend.Instance.serverAgreeFriendOKCallBack += AgreeFriendOK;
        }    
        else
        {
            ServerFriend.Instance.AddFriend(playerId);
            // The add-request reply handler is subscribed the same way as the agree handler above.
            ServerFriend.Instance.serverAddFriendOKCallBack -= AddFriendOKCallBack;
            ServerFriend.Instance.serverAddFriendOKCallBack += AddFriendOKCallBack;
        }
        
    }
    /// <summary>
    /// 点击取消
    /// </summary>
    public void ClickCancal()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 添加好友成功要删除该显示panel
    /// </summary>
    /// <param name="playerid"></param>
    public void AddFriendOK(int playerid)
    {
        // Unsubscribes from GameUI_CallBack's request callback and then hides the card.
        GameUI_CallBack.Instance.addFriendUIRequestCallBack -= AddFriendOK;
        ClickCancal();
    }
    public void AgreeFriendOK(int roleId)
    {
        // Removing the handler first makes it run once for each subscription.
        ServerFriend.Instance.serverAgreeFriendOKCallBack -= AgreeFriendOK;

        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_136));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        ClickCancal();
    }
    public void AddFriendOKCallBack(int roldId)
    {
        ServerFriend.Instance.serverAddFriendOKCallBack -= AddFriendOKCallBack;
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_136));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        ClickCancal();
    
    }
}
