/*
 * Computes a state: -1 when the server marks id with "1", otherwise 1 once stoneCount reaches
 * count, otherwise 0.
 */
using System;

public class StoneCtrl
{
	public string id;

	public int count;

	public string dropId;

	public int state
	{
		get
		{
			// A server value other than "1", or a null map, falls through to the count check.
			if (ServerActivities.Instance.opStoneGoldQBean.items != null && ServerActivities.Instance.opStoneGoldQBean.items.ContainsKey(id) && ServerActivities.Instance.opStoneGoldQBean.items[id].Equals("1"))
			{
				return -1;
			}
			if (count <= GameActivities.Instance.stoneCount)
			{
				return 1;
			}
			return 0;
		}
	}
}
