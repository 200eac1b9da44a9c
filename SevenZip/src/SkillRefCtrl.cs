/*
 * Computes a state: -1 when the server marks id with "1", otherwise 1 once skillRefCount reaches
 * count, otherwise 0.
 */
using System;

public class SkillRefCtrl
{
	public string id;

	public int count;

	public string dropId;

	public int state
	{
		get
		{
			// A server value other than "1" falls through to the count check.
			if (ServerActivities.Instance.opSkillQBean.items != null && ServerActivities.Instance.opSkillQBean.items.ContainsKey(id) && ServerActivities.Instance.opSkillQBean.items[id].Equals("1"))
			{
				return -1;
			}
			if (count <= GameActivities.Instance.skillRefCount)
			{
				return 1;
			}
			return 0;
		}
	}
}
