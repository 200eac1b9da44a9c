/*
 * Holds the client's friend state, built from ServerFriend and kept in step with its callbacks.
 * Init must run before InitGameData, because InitGameData fills dic_CompleteApply and
 * dic_OtherApply, which only Init creates. Public request methods forward to ServerFriend.
 * ServerFriend answers through the handlers attached in Init. Each handler updates dic, the two
 * apply maps, PeoplesDic or Dic_Robot, then raises the matching client event when it has a
 * listener. ClearData detaches those same handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class GameFriendCtrl
{
    public int roleId;
    public string name;
    public int level;
    public int roleType;
    public int last_login;
    public string iconMd5;
    public SexType sex;
    public double longitude;
    public double latitude;

    public string id;

    public GameFriendCtrl()
    {
    }

    public Texture icon
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Copies identity fields from a server friend record. The integer gender is cast straight to
    /// SexType, so a value with no matching enum member still passes through unchanged.
    /// </summary>
    public void Init(ServerFriendCtrl ctrl)
    {
        this.roleId = ctrl.playerId;
        this.name = ctrl.name;
        this.level = ctrl.level;
        this.roleType = ctrl.roleType;
        this.sex = (SexType)ctrl.gender;
    }
    public void Init(NearPlayerCtrl ctrl)
    {
    }

    public void Init(FriendCtrl ctrl)
    {
    }
    private void InitIcon()
    {
    }

}

public class GameFriends : GameBase
{
    #region Init
    /// <summary>
    /// Created lazily by Instance on first access and reused after that.
    /// </summary>
    private static GameFriends instance;

    /// <summary>
    /// The confirmed friends, keyed by player id. InitGameData rebuilds it, agree success adds to
    /// it, and remove success deletes from it.
    /// </summary>
    public Dictionary<int, GameFriendCtrl> dic;

    /// <summary>
    /// Maps a player id to the status reported for a pending request, whatever that status is. Only
    /// requests whose status is OTHERAPPLY are also kept in dic_OtherApply.
    /// </summary>
    public Dictionary<int, int> dic_CompleteApply;
    public Dictionary<int, GameFriendCtrl> dic_OtherApply;

    public List<string> requestList;

    public List<string> friendList;

    public Dictionary<string, GameFriendCtrl> PeoplesDic;
    public Dictionary<string, ServerRobotCtrl> Dic_Robot;

    public int newRequestCount = 0;

    #endregion

    public static GameFriends Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameFriends();
            }
            return instance;
        }
    }
    #region Init

    /// <summary>
    /// Replaces dic with a fresh map but adds to the apply maps that Init created. Dictionary.Add
    /// throws on a duplicate key, so the server maps must not repeat a player id.
    /// </summary>
    public override void InitGameData()
    {

        dic = new Dictionary<int, GameFriendCtrl>();

        foreach (ServerFriendCtrl item in ServerFriend.Instance.dic_Friends.Values)
        {
            GameFriendCtrl ctrl = new GameFriendCtrl();
            ctrl.Init(item);
            dic.Add(item.playerId, ctrl);
        }

        foreach (ServerFriendCtrl item in ServerFriend.Instance.dic_Friends_Request.Values)
        {
            dic_CompleteApply.Add(item.playerId, item.status);

            

            if (item.status == (int)FriendStatus.OTHERAPPLY)
            {
                GameFriendCtrl ctrl = new GameFriendCtrl();
                ctrl.Init(item);
                dic_OtherApply.Add(item.playerId, ctrl);
            }
        }

        // Updates the progress text shown during login once the friend data is built.
        LoginCtrl.nowProgress = "初始化好友...";
    }
    /// <summary>
    /// The robot, apply and nearby-player dictionaries are recreated on every Init. The server subscription only
    /// happens when firstLogin is true.
    /// </summary>
    public override void Init()
    {
        base.Init();

        Dic_Robot = new Dictionary<string, ServerRobotCtrl>();
        dic_CompleteApply = new Dictionary<int, int>();
        dic_OtherApply = new Dictionary<int, GameFriendCtrl>();
        PeoplesDic = new Dictionary<string, GameFriendCtrl>();

        if (!InitData.Instance.firstLogin)
        {
            return;
        }
        ServerFriend.Instance.serverSceneRobotsCallBack += CallSceneRobotsOK;
        ServerFriend.Instance.serverSearchFriendOKCallBack += CallSearchFriendOK;
        ServerFriend.Instance.serverSearchFriendNoneCallBack += CallSearchFriendNone;
        ServerFriend.Instance.serverAddFriendOKCallBack += CallAddFriendOK;
        ServerFriend.Instance.serverAddFriendErrorCallBack += CallAddFriendError;
        ServerFriend.Instance.serverRemoveFriendOKCallBack += CallRemoveFriendOK;
        ServerFriend.Instance.serverAgreeFriendOKCallBack += CallAgreeFriendOK;
        ServerFriend.Instance.serverAgreeFriendErrorCallBack += CallAgreeFriendError;
        ServerFriend.Instance.serverDegreeFriendOKCallBack += CallDegreeFriendOK;


    }

    /// <summary>
    /// Removing a handler that was never attached is a no-op for C# events, so this is harmless
    /// even when Init returned before subscribing.
    /// </summary>
    public override void ClearData()
    {
        ServerFriend.Instance.serverSceneRobotsCallBack -= CallSceneRobotsOK;
        ServerFriend.Instance.serverSearchFriendOKCallBack -= CallSearchFriendOK;
        ServerFriend.Instance.serverSearchFriendNoneCallBack -= CallSearchFriendNone;
        ServerFriend.Instance.serverAddFriendOKCallBack -= CallAddFriendOK;
        ServerFriend.Instance.serverAddFriendErrorCallBack -= CallAddFriendError;
        ServerFriend.Instance.serverRemoveFriendOKCallBack -= CallRemoveFriendOK;
        ServerFriend.Instance.serverAgreeFriendOKCallBack -= CallAgreeFriendOK;
        ServerFriend.Instance.serverAgreeFriendErrorCallBack -= CallAgreeFriendError;
        ServerFriend.Instance.serverDegreeFriendOKCallBack -= CallDegreeFriendOK;
    }
    #endregion

    #region Search

    public void SearchFriend(string PlayerName)
    {
        ServerFriend.Instance.SearchFriend(PlayerName);
    }

    public delegate void GameSearchFriendOKCallBack(GameFriendCtrl ctrl);
    public event GameSearchFriendOKCallBack gameSearchFriendOKCallBack;
    /// <summary>
    /// Each search hit is wrapped in a new GameFriendCtrl and handed to listeners. Nothing is
    /// stored here.
    /// </summary>
    void CallSearchFriendOK(ServerFriendCtrl ctrl)
    {
        GameFriendCtrl gameCtrl = new GameFriendCtrl();
        gameCtrl.Init(ctrl);
        if(gameSearchFriendOKCallBack!=null)
        {
            gameSearchFriendOKCallBack(gameCtrl);
        }
    }
    public delegate void GameSearchFriendNoneCallBack();
    public event GameSearchFriendNoneCallBack gameSearchFriendNoneCallBack;
    void CallSearchFriendNone()
    {
        if (gameSearchFriendNoneCallBack != null)
        {
            gameSearchFriendNoneCallBack();
        }
    }

    #endregion

    #region Apply
    public void AddFriend(int RoleId)
    {
        ServerFriend.Instance.AddFriend(RoleId);
    }

    public void RemoveFriend(int RoleId)
    {
        ServerFriend.Instance.RemoveFriend(RoleId);
    }

    public void AgreeFriend(int RoleId)
    {
        ServerFriend.Instance.AgreeFriend(RoleId);   
    }

    public void DegreeFriend(int RoleId)
    {
        ServerFriend.Instance.DegreeFriend(RoleId);
    }

    /// <summary>
    /// Records the request ServerFriend has just stored; asking the same player again (after a
    /// refusal) overwrites its status.
    /// </summary>
    void CallAddFriendOK(int roleId)
    {
        // The indexer throws KeyNotFoundException if ServerFriend has not stored the request
        // before raising this callback.
        ServerFriendCtrl ctrl = ServerFriend.Instance.dic_Friends_Request[roleId];
        dic_CompleteApply[ctrl.playerId] = ctrl.status;
        if (this.clientAddFriendOKCallBack != null)
        {
            this.clientAddFriendOKCallBack();
        }
    }

    void CallAddFriendError()
    {
        if (this.clientAddFriendErrorCallBack != null)
        {
            this.clientAddFriendErrorCallBack();
        }
    }

    void CallRemoveFriendOK(int roldId)
    {
        // Dictionary.Remove returns false without throwing when the id is absent. Listeners still
        // get the removal event with the id as a string.
        dic.Remove(roldId);
        if (clientRemoveFriendOKCallBack != null)
        {
            this.clientRemoveFriendOKCallBack(roldId.ToString());
        }
    }

    /// <summary>
    /// The friend is built from the entry ServerFriend has just moved to its friends and stored in
    /// dic, replacing any older entry of that id. The request is then dropped from both apply maps.
    /// </summary>
    void CallAgreeFriendOK(int roldId)
    {
        GameFriendCtrl ctrl = new GameFriendCtrl();
        ctrl.Init(ServerFriend.Instance.dic_Friends[roldId]);
        dic[ctrl.roleId] = ctrl;

        // Removing a missing key is a no-op, so agreeing to a request absent from either map still
        // succeeds.
        dic_CompleteApply.Remove(roldId);
        dic_OtherApply.Remove(roldId);

        if (this.clientAgreeFriendOKCallBack != null)
        {
            this.clientAgreeFriendOKCallBack(roldId.ToString());
        }   
    }

    void CallAgreeFriendError()
    {
        if (this.clientAgreeFriendErrorCallBack != null)
        {
            this.clientAgreeFriendErrorCallBack();
        }       
    }
    
    /// <summary>
    /// A refused request is dropped from both apply maps. The friend map is not touched.
    /// </summary>
    void CallDegreeFriendOK(int roldId)
    {
        dic_CompleteApply.Remove(roldId);
        dic_OtherApply.Remove(roldId);
        if (this.clientDegreeFriendOKCallBack != null)
        {
            this.clientDegreeFriendOKCallBack(roldId.ToString());
        }
    }

    /// <summary>
    /// Linear scan of the confirmed friends using exact, case-sensitive string equality. It returns
    /// on the first match.
    /// </summary>
    public bool FindFriendFromName(string Fname)
    {
        foreach (GameFriendCtrl  item in dic.Values)
        {
            if (item.name == Fname)
            {
                return true;
            }         
        }
        return false;
    }
    /// <summary>
    /// Checks friendList, not dic, so the answer depends on whatever fills that list.
    /// </summary>
    public bool FindFriendFromRoldID(string roldID)
    {
        return friendList.Exists(delegate(string s)
        {
            return s == roldID;
        });
    }

    /// <summary>
    /// True for any recorded request, whatever its status.
    /// </summary>
    public bool FindFriendIsApply(int roleId)
    {
        if (dic_CompleteApply.ContainsKey(roleId))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Reads ServerFriend's request map directly rather than dic_CompleteApply. An entry with a
    /// null name would throw here.
    /// </summary>
    public bool FindFriendIsApply(string name)
    {
        foreach (ServerFriendCtrl item in ServerFriend.Instance.dic_Friends_Request.Values)
        {
            if (item.name.Equals(name))
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    #region Event

    public delegate void ClientRemoveFriendOKCallBack(string roldId);
    public event ClientRemoveFriendOKCallBack clientRemoveFriendOKCallBack;

    public delegate void ClientAgreeFriendOKCallBack(string roldId);
    public event ClientAgreeFriendOKCallBack clientAgreeFriendOKCallBack;

    public delegate void ClientDegreeFriendOKCallBack(string roldId);
    public event ClientDegreeFriendOKCallBack clientDegreeFriendOKCallBack;

    public delegate void ClientAgreeFriendErrorCallBack();
    public event ClientAgreeFriendErrorCallBack clientAgreeFriendErrorCallBack;

    public delegate void ClientAddFriendOKCallBack();
    public event ClientAddFriendOKCallBack clientAddFriendOKCallBack;
    public delegate void ClientAddFriendErrorCallBack();
    public event ClientAddFriendErrorCallBack clientAddFriendErrorCallBack;

    public delegate void ClientNewFriendRequestCallBack(List<string> listRequest);
    public event ClientNewFriendRequestCallBack clientNewFriendRequestCallBack;

    public delegate void ClientCheckNewFriendCallBack(List<string> listRequest);
    public event ClientCheckNewFriendCallBack clientCheckNewFriendCallBack;

    public delegate void ClientSetGPSOKCallBack();
    public event ClientSetGPSOKCallBack clientSetGPSOKCallBack;

    public delegate void ClientGPSSearchPeoplesCallBack();
    public event ClientGPSSearchPeoplesCallBack clientGPSSearchPeoplesCallBack;

    public delegate void ClientSceneRobotCallBack(List<ServerRobotCtrl> newRobot);
    public event ClientSceneRobotCallBack clientSceneRobotCallBack;

    #endregion

    #region NearPeople

    /// <summary>
    /// The local player's own entry is skipped by comparing its roleid string with
    /// playerId.ToString(). Only the first entry for each key is kept, and later duplicates are
    /// ignored. The event fires whenever the input array is non-empty, even if every entry was
    /// skipped or already known.
    /// </summary>
    public void CallGPSSearchPlayers(NearPlayerCtrl[] peoples)
    {
        foreach (NearPlayerCtrl  item in peoples)
        {
            if (item.roleid.Equals(GamePlayer.Instance.data.playerId.ToString()))
            {
                continue;
            }

            GameFriendCtrl ctrl = new GameFriendCtrl();
            ctrl.Init(item);
            if (!PeoplesDic.ContainsKey(ctrl.roleId.ToString()))
            {
                PeoplesDic.Add(ctrl.roleId.ToString(), ctrl);
            }
        }
        if (this.clientGPSSearchPeoplesCallBack != null && peoples.Length > 0)
        {
            this.clientGPSSearchPeoplesCallBack();
        }       
    }

    public void CallSetGPSCoordinate()
    {
        if (clientSetGPSOKCallBack != null)
        {
            clientSetGPSOKCallBack();
        }
    }

    public void SetGPS(double lat, double lon)
    {
        ServerFriend.Instance.SetGPSCoordinate(lat, lon);
    }

    public void GPSSearchPeople(double lat, double lon)
    {
        ServerFriend.Instance.GPSSearchPlayers(lat, lon);
    }

    public delegate void GameCallGetIconOKCallBack(string  roleId);
    public event GameCallGetIconOKCallBack gameCallGetIconOKCallBack;

    /// <summary>
    /// Relays an icon-ready notice with the player id so listeners can refresh that player's
    /// picture.
    /// </summary>
    public void CallGetIconOK(string  roleId)
    {
        if(gameCallGetIconOKCallBack!=null)
        {
            gameCallGetIconOKCallBack(roleId);
        }
    }

    public void CallGetIconError(GameErrorType error, string roleId)
    {

    }

    #endregion

    #region Robot
    public void GetSceneRobots()
    {
        ServerFriend.Instance.GetSceneRobots();
    }

    /// <summary>
    /// Adds robots not yet known until Dic_Robot holds 20, and passes only the newly added ones to
    /// listeners. For example, with 18 stored and 5 new arriving, the first 2 are added and the
    /// other 3 are dropped. The event is not raised when nothing new was added.
    /// </summary>
    public void CallSceneRobotsOK(List<ServerRobotCtrl>  robot)
    {
        List<ServerRobotCtrl> robots = new List<ServerRobotCtrl>();
        foreach (ServerRobotCtrl  item in robot)
        {
            if (!Dic_Robot.ContainsKey(item.roleId) && Dic_Robot.Count < 20)
            {
                Dic_Robot.Add(item.roleId, item);
                robots.Add(item);
            }
        }
        if (robots.Count != 0 && clientSceneRobotCallBack!=null)
        {
            this.clientSceneRobotCallBack.Invoke(robots);
        }
    }
    #endregion

    #region NewFriends
    /// <summary>
    /// Skips players already in dic. int.Parse throws FormatException on a non-numeric roleid.
    /// requestList keeps growing across calls, while the list given to listeners holds only this
    /// call's new ids.
    /// </summary>
    public void CallNewFriendRequest(List<FriendCtrl> request)
    {
        List<string> list = new List<string>();
        foreach (FriendCtrl item in request)
        {
            if(!dic.ContainsKey(int.Parse(item.roleid)))
            {
                GameFriendCtrl ctrl = new GameFriendCtrl();
                ctrl.Init(item);
                this.requestList.Add(item.roleid);
                list.Add(item.roleid);
            }
        }

        if (this.clientNewFriendRequestCallBack != null)
        {
            this.clientNewFriendRequestCallBack(list);
        }     
    }

    /// <summary>
    /// Each roleid is parsed with int.Parse, so a non-numeric id throws before the event is raised.
    /// </summary>
    public void CallCheckNewFriendOk(List<FriendCtrl> list)
    {
        List<string> listRes = new List<string>();
        foreach (FriendCtrl item in list)
        {
            if (!dic.ContainsKey(int.Parse(item.roleid)))
            {
            }
        }
        if (clientCheckNewFriendCallBack != null)
        {
            clientCheckNewFriendCallBack(listRes);
        }
    }

    #endregion




}
