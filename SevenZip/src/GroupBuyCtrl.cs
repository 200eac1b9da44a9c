/*
 * Computes a -1/0/1 state for one entry from a server item map keyed by id, or else from the group
 * and personal counts.
 */
using System;

public class GroupBuyCtrl
{
	public string id;

	public int count;

	public string dropId;

	public int state
	{
		get
		{
			if (ServerActivities.Instance.opLimitedGroupbuyQBean.items != null)
			{
				if (ServerActivities.Instance.opLimitedGroupbuyQBean.items.ContainsKey(id))
				{
					if (ServerActivities.Instance.opLimitedGroupbuyQBean.items[id].Equals("1"))
					{
						return -1;
					}
					return 1;
				}
				// Reaching count gives 1 only if selfGroupBuyCount is positive; e.g. count 50
				// reached with a personal count of 0 gives 0.
				if (GameActivities.Instance.groupBuyNowCount >= count)
				{
					if (GameActivities.Instance.selfGroupBuyCount > 0)
					{
						return 1;
					}
					return 0;
				}
			}
			return 0;
		}
	}
}
