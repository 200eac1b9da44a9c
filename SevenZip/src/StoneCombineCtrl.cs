/*
 * Computes a -1/0/1 state for one entry from a server item map keyed by id, or else from whether
 * stoneCombineDic holds val as a key.
 */
using System;

public class StoneCombineCtrl
{
	public string id;

	public string dropId;

	public int val;

	public int state
	{
		get
		{
			if (ServerActivities.Instance.opStoneCombineQBean.items != null)
			{
				if (ServerActivities.Instance.opStoneCombineQBean.items.ContainsKey(id))
				{
					if (ServerActivities.Instance.opStoneCombineQBean.items[id].Equals("1"))
					{
						return -1;
					}
					return 1;
				}
				// Only the presence of the key matters, not the value stored under it.
				if (GameActivities.Instance.stoneCombineDic.ContainsKey(val))
				{
					return 1;
				}
			}
			return 0;
		}
	}
}
