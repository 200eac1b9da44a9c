/*
 * Computes a -1/0/1 state for one entry from a server item map keyed by id, or else from whether
 * evoDic holds val as a key.
 */
using System;

public class PetEvoCtrl
{
	public string id;

	public string dropId;

	public int val;

	public int state
	{
		get
		{
			if (ServerActivities.Instance.opPetEvolveQBean.items != null)
			{
				if (ServerActivities.Instance.opPetEvolveQBean.items.ContainsKey(id))
				{
					if (ServerActivities.Instance.opPetEvolveQBean.items[id].Equals("1"))
					{
						return -1;
					}
					return 1;
				}
				// Only the presence of the key matters, not the value stored under it.
				if (GameActivities.Instance.evoDic.ContainsKey(val))
				{
					return 1;
				}
			}
			return 0;
		}
	}
}
