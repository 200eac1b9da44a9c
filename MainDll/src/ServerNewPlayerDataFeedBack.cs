/*
 * Shape of the player-data response that LoginCtrlEx deserializes. Each field is copied to the
 * same-named ServerNewActivity field, except opLotteryConfigs, which becomes lotteryDatas.
 */
using System.Collections.Generic;
public class ServerNewPlayerDataFeedBack {
	public Dictionary<string,List<OpNewDropCtrl> > opDropConfigs;
	public OpNewStoneCombineQBean opStoneCombineQBean;
	public OpNewDailyCostQBean opDailyCostQBean;
	public OpNewLimitedGroupbuyQBean opLimitedGroupbuyQBean;
	
	public List<OpNewActivity> opStoneCombineConfigs;
	public List<OpNewActivity> opDailyCostConfigs;
	public List<OpNewActivity> opLimitedGroupbuyConfigs ;
	
	public ChargeNewGiftFeedBack opStoreQBean;
	public int lottery ;
	public Dictionary<string,List<OpNewLotteryConfigs>> opLotteryConfigs;
}
