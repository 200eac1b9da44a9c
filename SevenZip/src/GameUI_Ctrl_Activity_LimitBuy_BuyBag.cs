/*
 * Quantity picker for a purchase. Init resets the count to 1 and shows the unit price, and the
 * step buttons change the count and redraw the total. Buy checks the count against the player's
 * gem balance before closing itself through the activity panel's Instance.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_LimitBuy_BuyBag : MonoBehaviour
{
	public UILabel mPrice;

	public UIInput mCountInput;

	private int price;

	public void Init(int _price)
	{
		mCountInput.text = "1";
		price = _price;
		mPrice.text = price.ToString();
	}

	public void Reduce()
	{
		int count = int.Parse(mCountInput.text);
		// The count never goes below 0: a count of 0 stays 0.
		if (count > 0)
		{
			count--;
		}
		mCountInput.text = count.ToString();
		// price * count is int arithmetic and can overflow for large quantities typed or added.
		mPrice.text = (price * count).ToString();
	}

	public void ReduceTen()
	{
		int count = int.Parse(mCountInput.text);
		// Example: 15 becomes 5, while 7 is clamped to 0 instead of going negative.
		if (count >= 10)
		{
			count -= 10;
		}
		else
		{
			count = 0;
		}
		mCountInput.text = count.ToString();
		mPrice.text = (price * count).ToString();
	}

	public void Add()
	{
		int count = int.Parse(mCountInput.text);
		count++;
		mCountInput.text = count.ToString();
		mPrice.text = (price * count).ToString();
	}

	public void AddTen()
	{
		int count = int.Parse(mCountInput.text);
		count += 10;
		mCountInput.text = count.ToString();
		mPrice.text = (price * count).ToString();
	}

	public void Buy()
	{
		int count;
		// Non-numeric text goes to OnSubmit, which resets the input to 1.
		if (!int.TryParse(mCountInput.text, out count))
		{
			OnSubmit();
			return;
		}
		// Rejects counts under 1, then compares the total with GamePlayer's gem count: price 50
		// and count 3 give 150, so a balance of 120 shows the not-enough message.
		if (count < 1)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "数量不能小于1");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
		else if (price * count > GamePlayer.Instance.data.gem)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "钻石不足");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
		else
		{
			// On success the panel only closes itself through the activity panel.
			GameUI_Ctrl_Activity_LimiBuy.Instance.CloseBuyItem();
		}
	}

	public void OnSubmit()
	{
		// A valid number just refreshes the total; otherwise a message is shown and both the input
		// and the total go back to one unit.
		if (int.TryParse(mCountInput.text, out int result))
		{
			mPrice.text = (price * result).ToString();
			return;
		}
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "請輸入數字");
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		result = 1;
		mCountInput.text = "1";
		mPrice.text = price.ToString();
	}
}
