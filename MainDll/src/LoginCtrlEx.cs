/*
 * Lazily created singleton whose two static handlers take a JSON player-data response, deserialize
 * it into ServerNewPlayerDataFeedBack and copy its activity fields onto the ServerNewActivity
 * singleton. Both handlers copy the same fields; the second only logs a re-login line first. Each
 * assignment replaces the previous reference, so counts or "1" marks that ServerNewActivity
 * updated in place since the last response are overwritten by the server's data. The
 * ServerNewActivity handlers dereference these fields, so one of these handlers must run before
 * any activity request completes.
 */
using UnityEngine;

public class LoginCtrlEx {
    private static LoginCtrlEx instance;
	
    /// <summary>
    /// Private so the only instance is the one Instance hands out.
    /// </summary>
    private LoginCtrlEx() {}
	public static LoginCtrlEx Instance {
        get {
			// First access creates the instance; later accesses return that same object.
			if(instance == null) {
				instance = new LoginCtrlEx();
			}
            return instance;
        }
    }
	
	/// <summary>
	/// 获得玩家内容信息
	/// </summary>
	/// <param name="res"></param>
	public static void GetPlayerDataHandler(string res) {
		// The Type argument and the generic argument name the same class, and the returned object
		// is cast back to it.
		var nsf = (ServerNewPlayerDataFeedBack) MyJsonConvert.FromJsonToObjT<ServerNewPlayerDataFeedBack>(typeof(ServerNewPlayerDataFeedBack),res);
		ServerNewActivity.Instance.opStoneCombineQBean = nsf.opStoneCombineQBean;
		ServerNewActivity.Instance.opStoneCombineConfigs = nsf.opStoneCombineConfigs;
		ServerNewActivity.Instance.opDailyCostQBean = nsf.opDailyCostQBean;
		ServerNewActivity.Instance.opDailyCostConfigs = nsf.opDailyCostConfigs;
		ServerNewActivity.Instance.opLimitedGroupbuyQBean = nsf.opLimitedGroupbuyQBean;
		ServerNewActivity.Instance.opLimitedGroupbuyConfigs = nsf.opLimitedGroupbuyConfigs;
		ServerNewActivity.Instance.opStoreQBean = nsf.opStoreQBean;
		ServerNewActivity.Instance.opDropConfigs = nsf.opDropConfigs;
		ServerNewActivity.Instance.lottery = nsf.lottery;
		// The names differ here: the response's opLotteryConfigs is stored as lotteryDatas.
		ServerNewActivity.Instance.lotteryDatas = nsf.opLotteryConfigs;
		Debug.Log(ServerNewActivity.Instance.opStoneCombineQBean);
	}
	
	public static void GetPlayerDataAgainHandler(string res) {
        Debug.Log("LoginAgain!!!!!!!!!!!!!!!");
		// Same deserialization as GetPlayerDataHandler; a re-login fully replaces the earlier
		// state.
		var nsf = (ServerNewPlayerDataFeedBack) MyJsonConvert.FromJsonToObjT<ServerNewPlayerDataFeedBack>(typeof(ServerNewPlayerDataFeedBack),res);
		ServerNewActivity.Instance.opStoneCombineQBean = nsf.opStoneCombineQBean;
		ServerNewActivity.Instance.opStoneCombineConfigs = nsf.opStoneCombineConfigs;
		ServerNewActivity.Instance.opDailyCostQBean = nsf.opDailyCostQBean;
		ServerNewActivity.Instance.opDailyCostConfigs = nsf.opDailyCostConfigs;
		ServerNewActivity.Instance.opLimitedGroupbuyQBean = nsf.opLimitedGroupbuyQBean;
		ServerNewActivity.Instance.opLimitedGroupbuyConfigs = nsf.opLimitedGroupbuyConfigs;
		ServerNewActivity.Instance.opStoreQBean = nsf.opStoreQBean;
		ServerNewActivity.Instance.opDropConfigs = nsf.opDropConfigs;
		ServerNewActivity.Instance.lottery = nsf.lottery;
		ServerNewActivity.Instance.lotteryDatas = nsf.opLotteryConfigs;
		Debug.Log(ServerNewActivity.Instance.opStoneCombineQBean);
	}
}
