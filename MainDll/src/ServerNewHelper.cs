/*
 * Singleton that builds a PostParam for each activity request and sends it with NetworkCtrl.Post,
 * handing the caller's handler the response. Most requests go to the Logic server with an op path
 * plus the id or count as pairs, and repeat that value with AddArg, which the ServerNewActivity
 * handlers later read from res.args[0]. The two Chat-server requests use AddPairWithOutGang for
 * their path and add no args.
 */
using UnityEngine;

public class ServerNewHelper {
	private static ServerNewHelper instance;
	
	private ServerNewHelper() {}
	public static ServerNewHelper Instance {
        get {
			if(instance == null) {
				instance = new ServerNewHelper();
			}
            return instance;
        }
    }
    public void OpStoneCombine (string id, ResponseHandler handler)
    {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardstonecombine");
        param.AddPair (id);
		// The echoed id lets the handler know which entry to mark "1".
		param.AddArg(id);
        NetworkCtrl.Post (param, handler);
    }
	public void  OpDailyCost(string id, ResponseHandler handler)
    {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awarddailycost");
        param.AddPair (id);
		param.AddArg(id);
        NetworkCtrl.Post (param, handler);
    }
	public void OpGroupBuy(int count, ResponseHandler handler)
    {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/buylimitedgroupbuy");
        param.AddPair (count);
		// The count is echoed so the handler can add it to the local purchase count.
		param.AddArg(count);
        NetworkCtrl.Post (param, handler);
    }
	public void OpGetGroupBuyAward(string id, ResponseHandler handler)
    {
		PostParam param = new PostParam (ServerUrlType.Logic);
		param.AddPair ("op/awardlimitedgroupbuy");
        param.AddPair (id);
		param.AddArg(id);
        NetworkCtrl.Post (param, handler);
    }
	public void OpGetGroupBuyCount(ResponseHandler handler)
    {
		PostParam param = new PostParam (ServerUrlType.Chat);
		param.AddPairWithOutGang ("cardchatserver/getlimitedgroupbuy");
        NetworkCtrl.Post (param, handler);
    }
	public void GetLotteryRank(ResponseHandler handler)
    {
		PostParam param = new PostParam (ServerUrlType.Chat);
		// The chat server prefix goes in without AddPair, then the op path is appended with
		// AddPair.
		param.AddPairWithOutGang ("cardchatserver");
        param.AddPair ("op/getranklist");
        NetworkCtrl.Post (param, handler);
    }
}
