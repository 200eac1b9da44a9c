/*
 * Tracks which level-up rewards the player has claimed and requests new claims. haveGot holds the
 * claimed levels; InitData fills it and IfGet searches it linearly. GetLevelUpPrices sends a level
 * to the server. Its handler raises the OK event with the level from args[0] and the converted
 * drops, or the error event with the level and the error code.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerLevelUp {

	private static ServerLevelUp instance;
	
	public static ServerLevelUp Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new ServerLevelUp();
			}
			return instance;
		}
	}

	/// <summary>
	/// Claimed levels, in the order given to InitData; duplicates are kept.
	/// </summary>
	public List<int> haveGot;

	private ServerLevelUp()
	{
	}

    public void InitData(int[] args)
    {
        haveGot = new List<int>();
        // A null array leaves an empty list.
        if (args != null)
        {
            for (int i = 0; i < args.Length; i++)
            {
                haveGot.Add(args[i]);
            }
        }
    }

	/// <summary>
	/// 判断是否已领取奖励
	/// </summary>
	/// <param name="level"></param>
	/// <returns></returns>
	public bool IfGet(int level)
	{
        // If IfGet is called before InitData, it creates an empty list and answers false.
        if (haveGot == null)
        {
            haveGot = new List<int>();
        }
		for (int i=0; i<haveGot.Count; i++)
		{
			if (haveGot[i] == level)
			{
				return true;
			}
		}
		return false;
	}

    public delegate void ServerGetLevelUpPricesOKCallBack(int level,List<GameDropCtrl> ctrls);

    public event ServerGetLevelUpPricesOKCallBack serverGetLevelUpPricesOKCallBack;

    public delegate void ServerGetLevelUpPricesErrorCallBack(int level,GameErrorType type);

    public event ServerGetLevelUpPricesErrorCallBack serverGetLevelUpPricesErrorCallBack;

    /// <summary>
    /// 领取等级提升奖励
    /// </summary>
    /// <param name="level"></param>
    public void GetLevelUpPrices(int level)
    {
        ServerHelper.Instance.GetLevelUpPrices(level, new ResponseHandler(this.GetLevelUpPricesHandler));
    }

    /// <summary>
    /// 获取等级提升奖励
    /// </summary>
    /// <param name="res"></param>
    public void GetLevelUpPricesHandler(Response res)
    {
        switch(res.errorMsg)
        {
            case GameErrorType.NO_ERROR:
                List<DropCtrl> ctrls = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
                if (serverGetLevelUpPricesOKCallBack != null)
                {
                    // args[0] must be a boxed int; ServerDrops.CheckDrop converts the drops before
                    // the event.
                    serverGetLevelUpPricesOKCallBack((int)res.args[0], ServerDrops.Instance.CheckDrop(ctrls));
                }
                break;
            default:
                if (serverGetLevelUpPricesErrorCallBack != null)
                {
                    serverGetLevelUpPricesErrorCallBack((int)res.args[0],res.errorMsg);
                }
                break;
        }
    }
}
