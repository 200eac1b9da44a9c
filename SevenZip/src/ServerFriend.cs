using System;
using System.Collections.Generic;

/// <summary>
/// Lazy singleton holding the friend and request lists; the server replies and push notices change
/// them.
/// </summary>
public class ServerFriend
{
    private static ServerFriend instance;
    /// <summary>
    /// 添加好友回调
    /// </summary>
    public delegate void ServerAddFriendOKCallBack(int roleId);
    public delegate void ServerAddFriendErrorCallBack();
    /// <summary>
    /// 同意好友回调
    /// </summary>
    public delegate void ServerAgreeFriendOKCallBack(int roldId);
    public delegate void ServerAgreeFriendErrorCallBack();
    /// <summary>
    /// 拒绝好友回调
    /// </summary>
    public delegate void ServerDegreeFriendOKCallBack(int roldId);
    public delegate void ServerRemoveFriendOKCallBack(int roldId);
    /// <summary>
    /// 查找好友回调
    /// </summary>
    /// <param name="ctrl"></param>
    public delegate void ServerSearchFriendOKCallBack(ServerFriendCtrl ctrl);
    public delegate void ServerSearchFriendNoneCallBack();
    /// <summary>
    /// 提交gps坐标回调
    /// </summary>
    public delegate void ServerGPSCoordinateCallBack();
    public delegate void ServerGPSSearchPlayersCallBack(NearPlayerCtrl[] peoples);
    /// <summary>
    /// 机器人场景回调
    /// </summary>
    public delegate void ServerSceneRobotsCallBack(List<ServerRobotCtrl> robot);

    /// <summary>
    /// 被动触发的好友协议回调==>好友列表数据刷新
    /// </summary>
    public delegate void NotifyFriendAgreeCallBack();

    public event NotifyFriendAgreeCallBack notifyFriendAgreeCallBack;
    public event ServerAddFriendOKCallBack serverAddFriendOKCallBack;
    public event ServerAddFriendErrorCallBack serverAddFriendErrorCallBack;
    public event ServerAgreeFriendOKCallBack serverAgreeFriendOKCallBack;
    public event ServerAgreeFriendErrorCallBack serverAgreeFriendErrorCallBack;
    public event ServerDegreeFriendOKCallBack serverDegreeFriendOKCallBack;
    public event ServerRemoveFriendOKCallBack serverRemoveFriendOKCallBack;
    public event ServerSearchFriendOKCallBack serverSearchFriendOKCallBack;
    public event ServerSearchFriendNoneCallBack serverSearchFriendNoneCallBack;
    public event ServerGPSCoordinateCallBack serverGPSCoordinateCallBack;
    /// <summary>
    /// 搜索附近玩家协议返回事件
    /// </summary>
    public event ServerGPSSearchPlayersCallBack serverGPSSearchPlayersCallBack;
    public event ServerSceneRobotsCallBack serverSceneRobotsCallBack;

    /// <summary>
    /// 当前好友信息
    /// </summary>
    public Dictionary<int, ServerFriendCtrl> dic_Friends;
    /// <summary>
    /// 当前好友请求信息
    /// </summary>
    public Dictionary<int, ServerFriendCtrl> dic_Friends_Request;
    /// <summary>
    /// 新加的好友列表
    /// </summary>
    public List<int> list_NewFriend;
    /// <summary>
    /// 附近的玩家数据缓存
    /// </summary>
    public Dictionary<string, FriendCtrl> NearPeople;
    /// <summary>
    /// Private, so the only way in is through Instance, which hooks up the push handlers.
    /// </summary>
    private ServerFriend() { }

    public static ServerFriend Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerFriend();
                // The push handlers are hooked once, when the instance is first created; they use
                // the dictionaries InitData makes.
                instance.InitCallBack();
            }
            return instance;
        }
    }

    /// <summary>
    /// Rebuilds all the lists from the login data: status 1 is a friend and anything else is a
    /// request. A duplicate playerId makes Add throw.
    /// </summary>
    public void InitData(ServerFriendCtrl[] friend)
    {
        dic_Friends = new Dictionary<int, ServerFriendCtrl>();
        dic_Friends_Request = new Dictionary<int, ServerFriendCtrl>();
        list_NewFriend = new List<int>();
        foreach (ServerFriendCtrl ctrl in friend)
        {
            if (ctrl.status == 1)
            {
                dic_Friends.Add(ctrl.playerId, ctrl);
            }
            else
            {
                dic_Friends_Request.Add(ctrl.playerId, ctrl);
            }
        }
    }

    public bool isHaveFriendRequest()
    {
        // Only status 3 counts as an incoming request.
        foreach (ServerFriendCtrl ctrl in dic_Friends_Request.Values)
        {
            if (ctrl.status == 3)
            {
                return true;
            }
        }
        return false;
    }

    private void InitCallBack()
    {
        GameHeart.ins.friendRequestNotifyCallBack += NewFriendRequestNotify;
        GameHeart.ins.friendAddNotifyCallBack += FriendAgreeNotify;
        GameHeart.ins.friendRefusedNotifyCallBack += FriendRefusedNotify;
        GameHeart.ins.friendDeleteNotifyCallBack += FriendDeleteNotfy;
    }

    /// <summary>
    /// Marks the pushed requesters as status 3, adds new ones and updates known ones, then lights
    /// the friend reminder.
    /// </summary>
    public void NewFriendRequestNotify(List<ServerFriendCtrl> args)
    {

        int len = args.Count;
        for (int i = 0; i <len; i++)
        {
            if (!dic_Friends_Request.ContainsKey(args[i].playerId))
            {
                args[i].status = 3;
                dic_Friends_Request.Add(args[i].playerId, args[i]);
            }
            else
            {
                dic_Friends_Request[args[i].playerId].status = 3;
            }
        }
        GameUI_MainManager.SetRemindState(RemindType.Other, RemindCtrlType.Friend, true);
    }
    //被动触发业务-好友同意列表通知（推送）
    public void FriendAgreeNotify(List<int> args)
    {
        int len = args.Count; int id = 0;
        for (int i = 0; i <len; i++)
        {
            id = args[i];
            // 删除请求列表
            if (dic_Friends_Request.ContainsKey(id))
            {
                // Only ids in the request list move; the move keeps the same object and sets
                // status to 1. Add throws if the id is already a friend.
                dic_Friends.Add(id, dic_Friends_Request[id]);         
                dic_Friends_Request.Remove(id);
                dic_Friends[id].status = 1;
                // Avoids duplicates in the new-friend list.
                if (!list_NewFriend.Exists((int va) => { return va == id; }))
                    list_NewFriend.Add(id);
               
            }
        }
        // It fires whenever any new friend is still listed, not only ones added by this push.
        if(list_NewFriend.Count>0 && notifyFriendAgreeCallBack != null)
        {
            notifyFriendAgreeCallBack();
        }
    }
    // 拒绝好友协议
    public void FriendRefusedNotify(List<int> args)
    {
        int len = args.Count; int id = 0;
        for (int i = 0; i <len; i++)
        {
            id = args[i];
            // Only status 2 requests are removed when refused.
            if (dic_Friends_Request.ContainsKey(id)&&dic_Friends_Request[id].status==2)
            {
                dic_Friends_Request.Remove(id);
            }
        }
    }
    //删除好友
    public void FriendDeleteNotfy(List<int> args)
    {
        int len = args.Count; int id = 0;
        for (int i = 0; i <len; i++)
        {
            id = args[i];
            if (dic_Friends.ContainsKey(id))
            {
                dic_Friends.Remove(id);
            }
        }
    }
    public bool FindFriendWithName(string playerName)
    {
        foreach (ServerFriendCtrl ctrl in dic_Friends.Values)
        {
            // The match is exact and case-sensitive.
            if (ctrl.name.Equals(playerName))
            {
                return true;
            }
        }
        return false;
    }
    public bool FindRequestFriendWithName(string playerName)
    {
        foreach (ServerFriendCtrl ctrl in dic_Friends_Request.Values)
        {
            if (ctrl.name.Equals(playerName))
            {
                return true;
            }
        }
        return false;
    }

    //添加好友
    public void AddFriend(int RoleId)
    {
        ServerHelper.Instance.AppendFriend(RoleId, AddFriendHanlder);  
    }

    public void AddFriendHanlder(Response res)
    {
        if (res.errorMsg == GameErrorType.NO_ERROR)
        {
            ServerFriendCtrl item = JsonUtil.DeserializeObject<ServerFriendCtrl>(res.value);
            // The sent request is stored locally; a repeat playerId makes Add throw.
            dic_Friends_Request.Add(item.playerId, item);
            if(serverAddFriendOKCallBack!=null)
            {
                serverAddFriendOKCallBack(item.playerId);
            }
        }
        else
        {
            if (serverAddFriendErrorCallBack != null)
            {
                serverAddFriendErrorCallBack();
            }
        }
    }

    //同意好友
    public void AgreeFriend(int RoleId)
    {
        ServerHelper.Instance.ApplyFriend(RoleId, AgreeFriendHandler);
    }

    public void AgreeFriendHandler(Response res)
    {
        if (res.errorMsg == GameErrorType.NO_ERROR)
        {
            ServerFriendCtrl ctrl = JsonUtil.DeserializeObject<ServerFriendCtrl>(res.value);
            // Removed from the requests before being added as a friend; Add throws if the id is
            // already a friend.
            dic_Friends_Request.Remove(ctrl.playerId);
            dic_Friends.Add(ctrl.playerId, ctrl);
            if (serverAgreeFriendOKCallBack != null)
            {
                serverAgreeFriendOKCallBack(ctrl.playerId);
            }
        }
        else
        {
            if (serverAgreeFriendErrorCallBack != null)
            {
                serverAgreeFriendErrorCallBack();
            }
        }
    }

    //拒绝好友
    public void DegreeFriend(int RoleId)
    {
        ServerHelper.Instance.RefuseFriend(RoleId, DegreeFriendHandler);
    }

    public void DegreeFriendHandler(Response res)
    {
        if (res.errorMsg == GameErrorType.NO_ERROR)
        {
            // The role id comes from the request args, not from the reply body.
            int roleid = (int)res.args[0];
            dic_Friends_Request.Remove(roleid);
            if (serverDegreeFriendOKCallBack != null)
            {
                serverDegreeFriendOKCallBack(roleid);
            }
        }
    }
    //删除好友
    public void RemoveFriend(int RoleId)
    {
        ServerHelper.Instance.DeleteFriend(RoleId, RemoveFriendHandler);
    }

    public void RemoveFriendHandler(Response res)
    {
        if (res.errorMsg == GameErrorType.NO_ERROR)
        {
            // The role id is taken from the request args.
            int roleid = (int)res.args[0];
            dic_Friends.Remove(roleid);
            if (serverRemoveFriendOKCallBack != null)
            {
                serverRemoveFriendOKCallBack(roleid);
            }
        }
    }
    //搜索好友
    public void SearchFriend(string playerName)
    {
        ServerHelper.Instance.SearchFriend(playerName, SearchFriendHandler);
    }

    public void SearchFriendHandler(Response res)
    {
        if (res.errorMsg == GameErrorType.NO_ERROR)
        {
            // On failure no callback fires, so the none callback is never raised here.
            ServerFriendCtrl ctrl = JsonUtil.DeserializeObject<ServerFriendCtrl>(res.value);
            if (serverSearchFriendOKCallBack != null)
            {
                serverSearchFriendOKCallBack(ctrl);
            }
        }
    }
    //提交查询的gps坐标
    public void SetGPSCoordinate(double lat, double lon)
    {

    }

    public void SetGPSCoordinateHandler(Response res)
    {
        if (res.errorMsg == GameErrorType.NO_ERROR)
        {
            ServerFeedBackBase item = JsonUtil.DeserializeObject<ServerFeedBackBase>(res.value);
            if (serverGPSCoordinateCallBack != null)
            {
                serverGPSCoordinateCallBack();
            }
        }
    }
    //查询玩家附近的玩家
    public void GPSSearchPlayers(double lat, double lon)
    {

    }
    public void GPSSearchPlayersHandler(Response res)
    {
        if (res.errorMsg == GameErrorType.NO_ERROR)
        {
            NearPlayerFeedBack ctrl = JsonUtil.DeserializeObject<NearPlayerFeedBack>(res.value);
            // It passes ctrl.player straight on, which may be null.
            NearPlayerCtrl[] peoples = ctrl.player;
            if (serverGPSSearchPlayersCallBack != null)
            {
                serverGPSSearchPlayersCallBack(peoples);
            }
        }
    }

    //获取场景机器人
    public void GetSceneRobots()
    {
        ServerHelper.Instance.GetSceneRobot(SceneRobotsHandler);
    }
    public void SceneRobotsHandler(Response res)
    {
        if (res.errorMsg == GameErrorType.NO_ERROR)
        {
            // The reply value is a JSON list of robots.
            List<ServerRobotCtrl> item = JsonUtil.DeserializeObject<List<ServerRobotCtrl>>(res.value);
            if (serverSceneRobotsCallBack != null)
            {
                serverSceneRobotsCallBack(item);
            }
        }
    }

}
