/*
 * Singleton holding the player's activity state and running each activity request: a public method
 * sends it through ServerNewHelper, and a private handler receives the Response. Most handlers
 * turn res.value into drops via ServerDrops.CheckDrop, update local state from res.args[0], which
 * matches the value the helper passes to AddArg, then notify the game layer through MonoManager by
 * a method name string. The state fields are filled by LoginCtrlEx from the player-data response
 * and must be set before a handler runs, since the handlers dereference them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerNewActivity {
    private static ServerNewActivity instance;
	/// <summary>
	/// Drop lists keyed by string, copied from the player-data response.
	/// </summary>
	public Dictionary<string,List<OpNewDropCtrl> > opDropConfigs;
	public OpNewStoneCombineQBean opStoneCombineQBean;
	public List<OpNewActivity> opStoneCombineConfigs;
	public OpNewDailyCostQBean opDailyCostQBean;
	public List<OpNewActivity> opDailyCostConfigs;
	public OpNewLimitedGroupbuyQBean opLimitedGroupbuyQBean;
	public List<OpNewActivity> opLimitedGroupbuyConfigs;
	public ChargeNewGiftFeedBack opStoreQBean;
	public int lottery;
	/// <summary>
	/// Lottery configuration lists grouped by key; filled from the response's opLotteryConfigs.
	/// </summary>
	public Dictionary<string,List<OpNewLotteryConfigs>> lotteryDatas;
    private ServerNewActivity() {}
	public static ServerNewActivity Instance {
        get {
			if(instance == null) {
				instance = new ServerNewActivity();
			}
            return instance;
        }
    }
	#region 石头合成
	public delegate void ServerOpStoneCombineCallBack(List<GameDropCtrl> drop);
	public event ServerOpStoneCombineCallBack serverOpStoneCombineCallBack;
	public void ServerOpStoneCombine(string id){
		ServerNewHelper.Instance.OpStoneCombine(id,ServerOpStoneCombineHandler);
	}
	private void ServerOpStoneCombineHandler(Response res){
		var drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
		var ds =  ServerDrops.Instance.CheckDrop (drops);
		// args[0] is the id that ServerNewHelper.OpStoneCombine registered with AddArg, so the
		// mark lands on the requested entry.
		string id = res.args[0].ToString();
		// Marks the id "1" so local state matches the server without reloading player data; when
		// items is null the mark is skipped but the callback still fires.
		if(opStoneCombineQBean.items!=null) {
			// Indexer for an existing key, Add for a new one; Add alone would throw on a duplicate
			// key.
			if(opStoneCombineQBean.items.ContainsKey(id)) {
				opStoneCombineQBean.items[id] = "1";
			}else {
				opStoneCombineQBean.items.Add(id,"1");
			}
		}
		// The game side is reached by this name string, so it must match the receiving method's
		// name exactly.
		MonoManager.Ins. CallMethod (ds, "GameStoneCombineCallBack_Server");
	}
	#endregion
	#region 每日消耗
	public delegate void ServerOpDailyCostCallBack(List<GameDropCtrl> drop);
	public event ServerOpDailyCostCallBack serverOpDailyCostCallBack;
	public void ServerOpDailyCost(string id){
		ServerNewHelper.Instance.OpDailyCost(id,ServerOpDailyCostHandler);
	}
	private void ServerOpDailyCostHandler(Response res){
		var drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
		var ds = ServerDrops.Instance.CheckDrop (drops);
		string id = res.args[0].ToString();
		// Same marking as stone combine: the daily-cost id becomes "1", or nothing changes when
		// items is null.
		if(opDailyCostQBean.items!=null) {
			if(opDailyCostQBean.items.ContainsKey(id)) {
				opDailyCostQBean.items[id] = "1";
			}else {
				opDailyCostQBean.items.Add(id,"1");
			}
		}
		MonoManager.Ins. CallMethod (ds, "GameDailyCostCallBack_Server");
	}
	#endregion
	#region 限时团购
	public delegate void ServerGroupBuyCallBack(List<GameDropCtrl> drop);
	public event ServerGroupBuyCallBack serverGroupBuyCallBack;
	public void ServerOpGroupBuy(int count){
		ServerNewHelper.Instance.OpGroupBuy(count,ServerOpGroupBuyHandler);
	}
	private void ServerOpGroupBuyHandler(Response res){
		// The price is deducted locally from the current coin type and price in GameNewActivity;
		// any coin type other than Gem or Gold is not deducted.
		DropType t = GameNewActivity.Instance.coinType;
		// The deduction runs before the drops are parsed, so it stands even if the parsing below
		// throws.
		switch(t) {
		case DropType.GEM:
			ServerPlayer.Instance.data.gem -= GameNewActivity.Instance.groupBuyNowPrice;
			break;
		case DropType.GOLD:
			ServerPlayer.Instance.data.gold -= GameNewActivity.Instance.groupBuyNowPrice;
			break;
		}
		var drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
		var ds = ServerDrops.Instance.CheckDrop (drops);
		// args[0] is the count sent by OpGroupBuy; e.g. a stored count of 5 and args[0] of 3 gives
		// 8.
		opLimitedGroupbuyQBean.count +=  int.Parse(res.args[0].ToString());
		Debug.Log("GameCtrl:"+ds.Count);
		MonoManager.Ins. CallMethod (ds, "GameGroupBuyCallBack_Server");
	}
	#endregion
	#region  领取限时团购奖励
	public delegate void ServerOpGetGroupBuyAwardCallBack(List<GameDropCtrl> drop);
	public event ServerOpGetGroupBuyAwardCallBack serverOpGetGroupBuyAwardCallBack;
	public void ServerOpGetGroupBuyAward(string id){
		ServerNewHelper.Instance.OpGetGroupBuyAward(id,ServerOpGetGroupBuyAwardHandler);
	}
	private void ServerOpGetGroupBuyAwardHandler(Response res){
		var drops = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
		var ds = ServerDrops.Instance.CheckDrop (drops);
		string id = res.args[0].ToString();
		// The award id is marked "1" in the group-buy items map, separate from the purchase count.
		if(opLimitedGroupbuyQBean.items!=null) {
			if(opLimitedGroupbuyQBean.items.ContainsKey(id)) {
				opLimitedGroupbuyQBean.items[id] = "1";
			}else {
				opLimitedGroupbuyQBean.items.Add(id,"1");
			}
		}
		MonoManager.Ins. CallMethod (ds, "gameGroupBuyAwardOKCallBack_Server");
	}
	#endregion
	#region 限时团购历史参加人数
	public delegate void ServerOpGetGroupBuyCountCallBack();
	public event ServerOpGetGroupBuyCountCallBack serverOpGetGroupBuyCountCallBack;
	public void ServerOpGetGroupBuyCount(){
		ServerNewHelper.Instance.OpGetGroupBuyCount(ServerOpGetGroupBuyCountHandler);
	}
	private void ServerOpGetGroupBuyCountHandler(Response res){
		// res.value is a bare integer; int.Parse throws on anything else. The result goes to
		// GameNewActivity, not to this class.
		GameNewActivity.Instance.groupBuyNowCount = int.Parse(res.value);
		// This overload passes no drop list, unlike the other callbacks.
		MonoManager.Ins.CallMethod ("gameGroupBuyCountOKCallBack_Server");
	}
	#endregion
}
