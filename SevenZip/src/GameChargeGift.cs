/// <summary>
/// Describes one gift whose remaining count and availability come from the server's per-id counts
/// and the current point total.
/// </summary>
public class GameChargeGift
{
	public string id;

	public OpDropCtrl item;

	public int totalCount;

	public int needPoint;

	public int leftCount
	{
		get
		{
			// Remaining is totalCount minus the server's count for id, e.g. 10 minus 3 gives 7; an
			// id with no record gives totalCount.
			if (ServerActivities.Instance.chargeGift.items.ContainsKey(id))
			{
				return totalCount - ServerActivities.Instance.chargeGift.items[id];
			}
			return totalCount;
		}
	}

	public string ItemName
	{
		get
		{
			// Drop types not listed here give an empty name.
			switch ((DropType)item.dropType)
			{
			case DropType.ITEM:
				return ClientItemData.Instance.GetClientItemCtrl(item.dropId).name;
			case DropType.CardChip:
				return ClientCardData.Instance.GetClientCardCtrl(item.dropId).name;
			case DropType.EquipmentChip:
				return ClientEquipment.Instance.GetEquipCtrl(item.dropId).name;
			case DropType.GOLD:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_61);
			case DropType.GEM:
				return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
			default:
				return string.Empty;
			}
		}
	}

	public bool CanGet
	{
		get
		{
			// Unavailable when points fall short of needPoint or leftCount is exactly zero.
			if (needPoint > GameActivities.Instance.nowPoint || leftCount == 0)
			{
				return false;
			}
			return true;
		}
	}
}
