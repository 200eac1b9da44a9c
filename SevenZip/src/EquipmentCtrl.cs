/*
 * Computes a -1/0/1 state for one entry from a server item map keyed by id, or else from the
 * stored level compared with val.
 */
using System;

public class EquipmentCtrl
{
	public string id;

	public string dropId;

	public int val;

	public int state
	{
		get
		{
			if (ServerActivities.Instance.equipmentBean.items != null)
			{
				if (ServerActivities.Instance.equipmentBean.items.ContainsKey(id))
				{
					if (ServerActivities.Instance.equipmentBean.items[id].Equals("1"))
					{
						return -1;
					}
					return 1;
				}
				// Without a "level" entry the state stays 0; with one, level 7 against val 5 gives
				// 1.
				if (GameActivities.Instance.equipmentDic.ContainsKey("level"))
				{
					int level = GameActivities.Instance.equipmentDic["level"];
					if (level >= val)
					{
						return 1;
					}
				}
			}
			return 0;
		}
	}
}
