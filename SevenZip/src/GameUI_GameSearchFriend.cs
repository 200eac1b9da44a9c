/*
 * Runs the add-friend window, with a search tab and a nearby-players tab. ClickSearch cleans the
 * typed name and rejects an empty, default or own name with a confirm popup. Otherwise it sends
 * ServerFriend a search, whose reply fills SearchResult through SearchFriendOKCallBack.
 * ClickAddFriend either reports an existing friend, refuses a request entry with status 2, accepts
 * one with status 3, or sends a new request, and for the last two it hooks a reply handler. Server
 * and GameFriends events are hooked in Init and unhooked in UnitCallBack, which CloseUI runs
 * before raising closeSearchFriendCallBack and destroying the window.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameSearchFriend : GameUI
{
    public static GameUI_GameSearchFriend Ins;

    public LabelDisplayCtrl Search_Button;		// 查找好友按钮
    public LabelDisplayCtrl Near_Button;		// 附近的人按钮
    public GameObject Search_Panel;				// 查找好友界面
    public GameObject Near_Panel;               // 附近的人界面
    public UILabel SearchName;			        // 查找好友label
    public UIInput input;                       // 输入框
    public GameObject Prefab_PlayerUI;
    public UITable NearPeopleTabel;              // 附近的人列表

    public SearchFriendChildUI SearchResult;	// 结果显示板
    public GameObject Root;

    private string DefaultText = string.Empty;

    /// <summary>
    /// Keyed by role id as a string, the same form CallGetIconOK receives.
    /// </summary>
    private Dictionary<string, SearchFriendChildUI> Dic_NearPlayer;

    public delegate void CloseSearchFriendCallBack();
    /// <summary>
    /// Raised from CloseUI after the handlers are unhooked and before the window is destroyed;
    /// skipped when no listener is attached.
    /// </summary>
    public event CloseSearchFriendCallBack closeSearchFriendCallBack;

    override public void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    override public void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        UnitCallBack();
        if (closeSearchFriendCallBack != null)
        {
            closeSearchFriendCallBack();
        }
        Destroy(this.gameObject);    
    }

    override public void InitCallBack()
    {
        base.InitCallBack();
        ServerFriend.Instance.serverSearchFriendOKCallBack += SearchFriendOKCallBack;
        GameFriends.Instance.clientGPSSearchPeoplesCallBack += GPSSearchPeopleCallBack;
        GameFriends.Instance.gameCallGetIconOKCallBack += CallGetIconOK;
    }

    override public void UnitCallBack()
    {
        base.UnitCallBack();
        ServerFriend.Instance.serverSearchFriendOKCallBack -= SearchFriendOKCallBack;
        GameFriends.Instance.clientGPSSearchPeoplesCallBack -= GPSSearchPeopleCallBack;
        GameFriends.Instance.gameCallGetIconOKCallBack -= CallGetIconOK;
        // Also removes the two handlers ClickAddFriend may have added; removing a handler that was
        // never added does nothing.
        ServerFriend.Instance.serverAgreeFriendOKCallBack -= AgreeFriendOK;
        ServerFriend.Instance.serverAddFriendOKCallBack -= AddFriendUIRequestCallBack;
    }

    override public void AppearUI()
    {
        base.AppearUI();
    }

    override public void HideUI()
    {
        base.HideUI();
    }

    override public void Init()
    {
        base.Init();
        // The label's starting text is kept so ClickSearch can tell an untouched field from a
        // typed name.
        DefaultText = SearchName.text;
        Dic_NearPlayer = new Dictionary<string, SearchFriendChildUI>();
        InitCallBack();
    }

    private void Awake()
    {
        Ins = this;
        Init();
        PlayerUIAnimation();
    }

    public void DisplayAddFriendPanel()
    {
        Root.gameObject.SetActive(true);    
    }

    public void CloseAddFriendPanel()
    {
        CloseUI(GameUIType.NONE);
    }

    /// <summary>
    /// 查找好友按钮
    /// </summary>
    public void ClickSearchLable()
    {
        // The two tabs stay exclusive: one button checked and one panel active at a time.
        Search_Button.SetisChecked(true);
        Near_Button.SetisChecked(false);

        Search_Panel.SetActive(true);
        Near_Panel.SetActive(false);
    }

    /// <summary>
    /// 附近的人按钮
    /// </summary>
    public void ClickNearPeopleLable()
    {
        Search_Button.SetisChecked(false);
        Near_Button.SetisChecked(true);

        Search_Panel.SetActive(false);
        Near_Panel.SetActive(true);
    }

    public void ClickSearch()
    {
        input.selected = true;
        // The previous result is hidden before every search attempt.
        SearchResult.gameObject.SetActive(false);

        string search = SearchName.text;
        // Every "|" and space is removed before any check, so "Ann Lee|" becomes "AnnLee".
        search = search.Replace("|", string.Empty);
        search = search.Replace(" ", string.Empty);

        bool isOk = true;
        // An empty field or the untouched default text shows LANG_194 and sends nothing.
        if (search == DefaultText || search.Equals(string.Empty))
        {
            search = "玩家名称不能为空";
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_194));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        else if (search.Contains(" "))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_195));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            // Searching for the player's own name shows LANG_196 and sends nothing.
            if (search == GamePlayer.Instance.data.playerName)
            {
                search = "不可搜索自己";
                GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_196));
                GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
                return;
            }
            else
            {
                isOk = false;
            }
        }

        // isOk is false only on the path that passed every check, so only that path calls
        // SearchFriend.
        if (!isOk)
        {
            ServerFriend.Instance.SearchFriend(search);
        }
        else
        {
            SearchName.text = search;
        }
    }

    public void SearchFriendOKCallBack(ServerFriendCtrl friend)
    {
        Debug.Log("查找好友成功：" + friend.name + "  id:" + friend.playerId);
        SearchResult.InitData(friend);
    }

    public void SearchFriendNoneCallBack()
    {
        Debug.Log("没有查找到好友！");
        SearchName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_197);//没有找到该玩家！
    }

    public void ClickSendMessage(string roleID)
    {
        SendMessageUI.instance.DisplayMessagePanel(roleID, SendMessageType.privateChat);
    }


    public void ClickAddFriend(int roleID, string PlayerName)
    {
        // The checks run in order: existing friend, request with status 2, request with status 3,
        // and otherwise a new request.
        if (ServerFriend.Instance.dic_Friends.ContainsKey(roleID))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, PlayerName + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_198));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        if (ServerFriend.Instance.dic_Friends_Request.ContainsKey(roleID) && ServerFriend.Instance.dic_Friends_Request[roleID].status == 2)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_199));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        if (ServerFriend.Instance.dic_Friends_Request.ContainsKey(roleID) && ServerFriend.Instance.dic_Friends_Request[roleID].status == 3)
        {
            ServerFriend.Instance.AgreeFriend(roleID);
            // The handler is removed before it is added, so repeated clicks keep a single
            // handler that runs on the reply.
            ServerFriend.Instance.serverAgreeFriendOKCallBack -= AgreeFriendOK;
            ServerFriend.Instance.serverAgreeFriendOKCallBack += AgreeFriendOK;
            return;
        }

        // Reached only when roleID is not a friend and has no request entry with status 2 or 3.
        ServerFriend.Instance.AddFriend(roleID);
        ServerFriend.Instance.serverAddFriendOKCallBack -= AddFriendUIRequestCallBack;
        ServerFriend.Instance.serverAddFriendOKCallBack += AddFriendUIRequestCallBack;
    }

    public void AddFriendUIRequestCallBack(int roldId)
    {
        // Ignored unless the result panel is showing that same player, so replies about other
        // players change nothing here.
        if (SearchResult.playerID == roldId && SearchResult.gameObject.activeSelf)
        {
            SearchResult.gameObject.SetActive(false);
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_136));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    //同意对方好友请求
    public void AgreeFriendOK(int roldId)
    {
        // Hides the result panel whatever roldId was accepted.
        SearchResult.gameObject.SetActive(false);
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_136));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
    }

    public void GPSSearchPeopleCallBack()
    {
    }

    public void CallGetIconOK(string roldID)
    {
        // SearchResult.playerID is compared, as a string, with the icon's role id.
        if (SearchResult.gameObject.activeSelf&&SearchResult.playerID.ToString().Equals(roldID))
        {
            SearchResult.SetIcon(roldID);
        }
        // This is checked separately from the result panel, so one icon reply can refresh both.
        if (Dic_NearPlayer.ContainsKey(roldID))
        {
            Dic_NearPlayer[roldID].SetIcon(roldID);
        }
    }
}
