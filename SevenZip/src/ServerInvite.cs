/*
 * Keeps the player's invite data and raises events when invite or invite-reward responses arrive.
 * Both handlers decode res.value as JSON and convert its drop list with ServerDrops.CheckDrop.
 * They pass the result to listeners, and the reward handler also updates data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 服务器邀请数据。
/// </summary>
public class ServerInvite {

	private static ServerInvite instance;
	
	public static ServerInvite Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new ServerInvite();
			}
			return instance;
		}
	}

	/// <summary>
	/// This must be assigned before GetInvitePriceHandler runs, because that handler writes
	/// invite_award into it.
	/// </summary>
	public ServerInviteCtrl data;

	private ServerInvite()
	{
		
	}
	/// <summary>
	/// 初始化数据。
	/// </summary>
	public void InitData()
	{
	}

    public delegate void ServerInviteOKCallBack(List<GameDropCtrl> ctrls);

    public event ServerInviteOKCallBack serverInviteOKCallBack;
    /// <summary>
    /// 邀请。
    /// </summary>
    /// <param name="code"></param>
    public void Invite(string code)
    {
    }
    /// <summary>
    /// 邀请回调。
    /// </summary>
    /// <param name="res"></param>
    public void InviteHandler(Response res)
    {
        // res.errorMsg is not checked; the body is decoded directly as ServerInviteFeedBack.
        ServerInviteFeedBack invite = JsonUtil.DeserializeObject<ServerInviteFeedBack>(res.value);
        if(serverInviteOKCallBack != null)
        {
            serverInviteOKCallBack(ServerDrops.Instance.CheckDrop(invite.drop));
        }
    }

    public delegate void ServerGetInvitePricesOKCallBack(int count,List<GameDropCtrl> ctrls);
    public event ServerGetInvitePricesOKCallBack serverGetInvitePricesOKCallBack;
    /// <summary>
    /// 领取邀请奖励。
    /// </summary>
    /// <param name="count"></param>
    public void GetInvitePrice(int count)
    {
    }
    /// <summary>
    /// 领取邀请奖励回调。
    /// </summary>
    /// <param name="res"></param>
    public void GetInvitePriceHandler(Response res)
    {
        ServerGetInvitePricesFeedBack invite = JsonUtil.DeserializeObject<ServerGetInvitePricesFeedBack>(res.value);
        // Replaces the stored award array with the server's array.
        data.invite_award = invite.invite_award;
        if (serverGetInvitePricesOKCallBack != null)
        {
            // args[0] is unboxed as an int, the claimed count.
            serverGetInvitePricesOKCallBack((int)res.args[0], ServerDrops.Instance.CheckDrop(invite.drop));
        }
    }
}
