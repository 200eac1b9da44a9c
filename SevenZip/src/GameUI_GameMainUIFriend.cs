/*
 * Runs the friend panel with two tabs: the friend list and pending friend requests. Each tab's
 * rows are built once, lazily, by a coroutine that adds one row per frame and repositions the grid
 * at the end; Start opens the request tab first. Agreeing, refusing and removing friends are sent
 * to ServerFriend, and rows change only in its OK callbacks, which Init subscribes and OnDestroy
 * unsubscribes. On opening the panel also announces new friends by name and then clears that list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_GameMainUIFriend : GameUI
{
    public static GameUI_GameMainUIFriend Ins;
    public GameObject Prefab_FriendChild;

    public GameObject Prefab_FriendRequestChild;

    public UIGrid grid_FriendList;

    public UIGrid grid_FriendRequest;

    public LabelDisplayCtrl label_FriendList;

    public LabelDisplayCtrl label_FriendRequest;

    public GameObject root_FriendList;

    public GameObject root_FriendRequest;

    public GameObject root_DelFriend;

    private bool isFriendRequestUI = false;

    private bool isFriendListUi = false;

    private void OnDestroy()
    {
        UnitCallBack();
        Ins = null;
        grid_FriendList = null;
        grid_FriendRequest = null;
        root_FriendList = null;
        root_FriendRequest = null;
    }

    #region 基本方法
    public override void Init()
    {
        base.Init();
        InitCallBack();
    }
    /// <summary>
    /// Destroys the panel without calling base.CloseUI; the server callbacks are removed in
    /// OnDestroy.
    /// </summary>
    public override void CloseUI(GameUIType type)
    {
        GameUI_Ctrl_PlayerInfo.Ins.DisFriendEff();
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void InitCallBack()
    {
        ServerFriend.Instance.serverAgreeFriendOKCallBack += new ServerFriend.ServerAgreeFriendOKCallBack(AgreeFriendOKCallBack);
        ServerFriend.Instance.serverDegreeFriendOKCallBack += new ServerFriend.ServerDegreeFriendOKCallBack(DegreeFriendOKCallBack);
        ServerFriend.Instance.serverRemoveFriendOKCallBack += new ServerFriend.ServerRemoveFriendOKCallBack(HandleserverRemoveFriendOKCallBack);
    }

    public override void UnitCallBack()
    {
        ServerFriend.Instance.serverAgreeFriendOKCallBack -= new ServerFriend.ServerAgreeFriendOKCallBack(AgreeFriendOKCallBack);
        ServerFriend.Instance.serverDegreeFriendOKCallBack -= new ServerFriend.ServerDegreeFriendOKCallBack(DegreeFriendOKCallBack);
        ServerFriend.Instance.serverRemoveFriendOKCallBack -= new ServerFriend.ServerRemoveFriendOKCallBack(HandleserverRemoveFriendOKCallBack);
    }

    /// <summary>
    /// Shows or hides the first child rather than this object, so the script and its subscriptions
    /// stay alive while hidden.
    /// </summary>
    public override void AppearUI()
    {
        this.transform.GetChild(0).gameObject.SetActive(true);
    }

    public override void HideUI()
    {
        this.transform.GetChild(0).gameObject.SetActive(false);
    }

    public void Close()
    {
        CloseUI(GameUIType.NONE);
    }

    #endregion

    private void Awake()
    {
        Ins = this;
        Init();
    }
    private void Start()
    {
        ClickDisplayFriendRequest();
        PlayerUIAnimation();

        int addFriend = ServerFriend.Instance.list_NewFriend.Count;
        // Names are joined with a comma after each, e.g. "A,B,", and each new id must be a key in
        // dic_Friends. The list is cleared whether or not a message was shown, so each new friend
        // is announced once.
        if (addFriend > 0)
        {
            string name = string.Empty;
            for (int i = 0; i < addFriend; i++)
            {
                name = name + ServerFriend.Instance.dic_Friends[ServerFriend.Instance.list_NewFriend[i]].name + ",";
            }
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_174) + name + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_175));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        ServerFriend.Instance.list_NewFriend.Clear();
    }

    private IEnumerator InitFriendUI()
    {
        // Places each row index × cellHeight below the first as a starting layout, yields a frame
        // per row, and names each row by playerId so CoroutineDelFriend can find it; the grid then
        // lays out all rows once.
        int index = 0;
        foreach (ServerFriendCtrl friendCtrl in ServerFriend.Instance.dic_Friends.Values)
        {
            GameObject ob = Instantiate(Prefab_FriendChild) as GameObject;
            ob.transform.parent = grid_FriendList.transform;
            ob.transform.localPosition = Vector3.zero;
            ob.transform.localScale = Vector3.one;
            ob.GetComponent<GameUI_Ctrl_MainUIFriend>().Init(friendCtrl);
            ob.transform.localPosition = ob.transform.localPosition - new Vector3(0f, index * grid_FriendList.cellHeight, 0f);
            ob.SetActive(true);
            ob.name = friendCtrl.playerId.ToString();
            index++;
            yield return 0;
        }
        yield return 0;
        grid_FriendList.repositionNow = true;
    }

    private IEnumerator InitFriendRequest()
    {
        int index = 0;

        dic_FriendRequest = new Dictionary<string, GameObject>();
        foreach (ServerFriendCtrl friendCtrl in ServerFriend.Instance.dic_Friends_Request.Values)
        {
            // Only requests with status 3 get a row; rows are keyed by playerId text so the agree
            // and refuse callbacks can find and remove them.
            if (friendCtrl.status == 3)
            {
                GameObject ob = Instantiate(Prefab_FriendRequestChild) as GameObject;
                ob.transform.parent = grid_FriendRequest.transform;
                ob.transform.localPosition = Vector3.zero;
                ob.transform.localScale = Vector3.one;
                ob.GetComponent<GameUI_Ctrl_MainUIFriend>().InitRequestFriend(friendCtrl);
                ob.transform.localPosition = ob.transform.localPosition - new Vector3(0f, index * grid_FriendRequest.cellHeight, 0f);
                ob.SetActive(true);
                dic_FriendRequest.Add(friendCtrl.playerId.ToString(), ob);
                index++;
                yield return 0;
            }
        }
        yield return 0;
        grid_FriendRequest.repositionNow = true;
    }

    /// <summary>
    /// AgreeFriendOKCallBack calls this only when the friend list tab is already built; otherwise
    /// the later build reads the new friend from dic_Friends.
    /// </summary>
    public void AddFriendOKCallBack(int roleId)
    {
        ServerFriendCtrl friendCtrl = ServerFriend.Instance.dic_Friends[roleId];

        GameObject ob = Instantiate(Prefab_FriendChild) as GameObject;

        ob.transform.localPosition = Vector3.zero;
        ob.transform.localScale = Vector3.one;
        ob.transform.parent = grid_FriendList.transform;

        ob.GetComponent<GameUI_Ctrl_MainUIFriend>().Init(friendCtrl);
        ob.SetActive(true);

        grid_FriendList.repositionNow = true;
    }

    public void ClickAppendFriend()
    {
        GameUI_Con_SearchFriend.Ins.InstanceUIObj();
        // Hides this panel while the search panel is open; CloseSearchFriend shows it again and
        // drops its own subscription.
        GameUI_GameSearchFriend.Ins.closeSearchFriendCallBack += new GameUI_GameSearchFriend.CloseSearchFriendCallBack(CloseSearchFriend);
        HideUI();
    }

    public void ClickFriendUI(GameObject ob)
    {
        GameUI_Ctrl_MainUIFriend friend = ob.GetComponent<GameUI_Ctrl_MainUIFriend>();

        // Remembers the chosen friend for ClickDelFriend and moves the delete popup onto the row,
        // then 100 units further toward negative local z.
        selectRoleId = friend.RoleId;

        root_DelFriend.SetActive(true);
        Vector3 pos = friend.transform.position;
        root_DelFriend.transform.position = pos;
        root_DelFriend.transform.localPosition = root_DelFriend.transform.localPosition + new Vector3(0f, 0f, -100f);
    }

    public void CloseSearchFriend()
    {
        GameUI_GameSearchFriend.Ins.closeSearchFriendCallBack -= new GameUI_GameSearchFriend.CloseSearchFriendCallBack(CloseSearchFriend);
        AppearUI();
    }

    public void ClickDelFriend()
    {
        root_DelFriend.SetActive(false);
        // The row is removed only when the server confirms, in HandleserverRemoveFriendOKCallBack.
        ServerFriend.Instance.RemoveFriend(selectRoleId);
    }

    private int selectRoleId;

    private void ClickHideDelFriendUI()
    {
        root_DelFriend.SetActive(false);
    }

    private void HandleserverRemoveFriendOKCallBack(int roldId)
    {
        StartCoroutine(CoroutineDelFriend(roldId));
    }

    private IEnumerator CoroutineDelFriend(int roldId)
    {
        // Finds the row by the playerId name given in InitFriendUI; Destroy takes effect at the
        // end of the frame, so the grid is repositioned a frame later to close the gap.
        Transform delObj = grid_FriendList.transform.FindChild(roldId.ToString());
        if (delObj != null)
        {
            Destroy(delObj.gameObject);
            yield return 0;
            grid_FriendList.repositionNow = true;
        }
        yield return 0;
    }

    private void ClickDisplayFriendList()
    {
        // The flag builds each tab's rows at most once; later clicks only switch the checked label
        // and the visible root.
        if (!isFriendListUi)
        {
            isFriendListUi = true;
            StartCoroutine(InitFriendUI());
        }

        label_FriendList.SetisChecked(true);
        label_FriendRequest.SetisChecked(false);
        root_FriendList.SetActive(true);
        root_FriendRequest.SetActive(false);
    }

    private void ClickDisplayFriendRequest()
    {
        if (!isFriendRequestUI)
        {
            isFriendRequestUI = true;
            StartCoroutine(InitFriendRequest());
        }

        label_FriendList.SetisChecked(false);
        label_FriendRequest.SetisChecked(true);
        root_FriendList.SetActive(false);
        root_FriendRequest.SetActive(true);
    }

    public void RefusedFriend(int playerId)
    {
        ServerFriend.Instance.DegreeFriend(playerId);
    }

    public void AgreedFriend(int playerId)
    {
        ServerFriend.Instance.AgreeFriend(playerId);
    }

    private void AgreeFriendOKCallBack(int roleId)
    {
        // The id must be a key in dic_FriendRequest or the lookup throws; the request grid is
        // repositioned after one frame's time so the destroyed row is gone first.
        Destroy(dic_FriendRequest[roleId.ToString()].gameObject);
        dic_FriendRequest.Remove(roleId.ToString());

        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_176));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        if (isFriendListUi)
        {
            AddFriendOKCallBack(roleId);
        }

        Invoke("AgreeFriendOKCallBackOver", Time.deltaTime);
    }

    private void AgreeFriendOKCallBackOver()
    {
        grid_FriendRequest.repositionNow = true;
    }

    private void DegreeFriendOKCallBack(int roleId)
    {
        Destroy(dic_FriendRequest[roleId.ToString()].gameObject);
        dic_FriendRequest.Remove(roleId.ToString());
        // This runs while the destroyed row still exists, so the delayed repositionNow below lays
        // the grid out again once it is gone.
        grid_FriendRequest.Reposition();

        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_177));
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        Invoke("DegreeFriendOKCallBackOver", Time.deltaTime);
    }

    private void DegreeFriendOKCallBackOver()
    {
        grid_FriendRequest.repositionNow = true;
    }

    private Dictionary<string, GameObject> dic_FriendRequest;
}
