using UnityEngine;

/// <summary>
/// Reward list for the group-buy gift, filled from the activity's groupBuyDropId.
/// </summary>
public class GameUI_Ctrl_Activity_LimitBuy_Gift : MonoBehaviour
{
	public GameUI_Ctrl_AwardChargeItem[] items;

	private string mDropId;

	public void Init()
	{
		mDropId = GameActivities.Instance.groupBuyDropId;
		OpDropCtrl[] array = ServerActivities.Instance.opDropConfigs[mDropId];
		for (int i = 0; i < items.Length; i++)
		{
			items[i].gameObject.SetActive(true);
		}
		for (int j = 0; j < array.Length; j++)
		{
			if (j < array.Length)
			{
				items[j].type = (DropType)array[j].dropType;
				items[j].id = array[j].dropId;
				items[j].count = array[j].count;
				items[j].Init();
			}
			else
			{
				items[j].Hide();
			}
		}
		// Hides unused slots; the drop list must not exceed items.Length.
		for (int k = array.Length; k < items.Length; k++)
		{
			items[k].gameObject.SetActive(false);
		}
	}
}
