/*
 * Pages through the almanac entries of ItemType two at a time, hiding the second slot on a page
 * that has only one entry.
 */
using UnityEngine;

public class GameUI_HandbookItem : MonoBehaviour
{
	public GameUI_HandbookItemChild HandBookItem1;

	public GameUI_HandbookItemChild HandBookItem2;

	public AlmanacType ItemType;

	private int MaxIntPage;

	private int intPage = 1;

	public int Page
	{
		get
		{
			return intPage;
		}
	}

	public int MaxPage
	{
		get
		{
			// MaxIntPage holds the entry count once InitData has run, so 5 entries give 3 pages.
			return Mathf.CeilToInt(MaxIntPage / 2f);
		}
	}

	public void InitData()
	{
		int secondEntry = intPage * 2;
		bool showSecond = true;
		MaxIntPage = GameAlmanac.Instance.allIds[ItemType].Count;
		// Page p's second entry is number 2p; on page 3 with 5 entries, 6 > 5 hides the second
		// slot.
		if (secondEntry > MaxIntPage)
		{
			showSecond = false;
		}
		if (showSecond)
		{
			HandBookItem2.gameObject.SetActive(true);
		}
		else
		{
			HandBookItem2.gameObject.SetActive(false);
		}
	}

	private bool CanCheckPageFront(int page)
	{
		// Page p starts at entry 2p-1, so with 5 entries page 4 (7) is refused.
		int firstEntry = page * 2 - 1;
		if (firstEntry > MaxIntPage)
		{
			return false;
		}
		return true;
	}

	public void SetCurrentPageCount(int page)
	{
		intPage = page;
	}

	public void PageBack()
	{
		if (intPage - 1 < 1)
		{
			return;
		}
		intPage--;
		InitData();
	}

	public void PageFront()
	{
		if (CanCheckPageFront(intPage + 1))
		{
			intPage++;
			InitData();
		}
	}
}
