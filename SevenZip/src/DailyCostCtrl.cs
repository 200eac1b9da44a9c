/*
 * Computes a three-way state (-1, 0 or 1) for one entry from a server item map keyed by id and a
 * running daily count.
 */
using System;

public class DailyCostCtrl
{
	public string id;

	public int count;

	public string dropId;

	public int state
	{
		get
		{
			if (ServerActivities.Instance.opDailyCostQBean.items != null)
			{
				if (ServerActivities.Instance.opDailyCostQBean.items.ContainsKey(id))
				{
					if (ServerActivities.Instance.opDailyCostQBean.items[id].Equals("1"))
					{
						return -1;
					}
					return 1;
				}
				// With no server entry, reaching count gives 1 (e.g. running count 5 against count
				// 5); a null map always gives 0.
				if (GameActivities.Instance.dailyCostNowCount >= count)
				{
					return 1;
				}
			}
			return 0;
		}
	}
}
