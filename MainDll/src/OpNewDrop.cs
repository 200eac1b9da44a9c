/*
 * Data holders for a drop entry and for stone-combine and daily-cost state, whose items map ids to
 * strings marked "1" after an award response.
 */
using System.Collections.Generic;

	public class OpNewDropCtrl {
		public int dropType;
		public string dropId;
		public int count;
	}
	public class OpNewStoneCombineQBean {
		public Dictionary<string,string> items;
    }
	public class OpNewDailyCostQBean {
		public int count;
		public Dictionary<string,string> items;
    }
