/*
 * Fills the gift panel's reward slots from the drop configuration named by GameActivities'
 * groupBuyDropId, with one slot per drop and the leftover slots hidden.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_LimitBuy_Gift : MonoBehaviour
{
	public GameUI_Ctrl_AwardChargeItem[] items;

	private string mDropId;

	public void Init()
	{
		mDropId = GameActivities.Instance.groupBuyDropId;
		OpDropCtrl[] drops = ServerActivities.Instance.opDropConfigs[mDropId];
		for (int i = 0; i < items.Length; i++)
		{
			// All slots are activated first, so the slots filled below are visible even if an
			// earlier Init hid them.
			items[i].gameObject.SetActive(true);
		}
		for (int j = 0; j < drops.Length; j++)
		{
			if (j < drops.Length)
			{
				items[j].type = (DropType)drops[j].dropType;
				items[j].id = drops[j].dropId;
				items[j].count = drops[j].count;
				items[j].Init();
			}
			else
			{
				items[j].Hide();
			}
		}
		for (int k = drops.Length; k < items.Length; k++)
		{
			items[k].gameObject.SetActive(false);
		}
	}
}
