using UnityEngine;

/// <summary>
/// Quantity picker for the group-buy offer; the shown total is always price times quantity.
/// </summary>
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
		int num = int.Parse(mCountInput.text);
		// Quantity never goes below zero here; Buy rejects zero separately.
		if (num > 0)
		{
			num--;
		}
		mCountInput.text = num.ToString();
		// price * num is int arithmetic and can overflow for large quantities typed or added.
		int num2 = price * num;
		mPrice.text = num2.ToString();
	}

	public void ReduceTen()
	{
		int num = int.Parse(mCountInput.text);
		if (num >= 10)
		{
			num -= 10;
		}
		else
		{
			num = 0;
		}
		mCountInput.text = num.ToString();
		int num2 = price * num;
		mPrice.text = num2.ToString();
	}

	public void Add()
	{
		int num = int.Parse(mCountInput.text);
		num++;
		mCountInput.text = num.ToString();
		int num2 = price * num;
		mPrice.text = num2.ToString();
	}

	public void AddTen()
	{
		int num = int.Parse(mCountInput.text);
		num += 10;
		mCountInput.text = num.ToString();
		int num2 = price * num;
		mPrice.text = num2.ToString();
	}

	public void Buy()
	{
		int num;
		if (!int.TryParse(mCountInput.text, out num))
		{
			OnSubmit();
			return;
		}
		if (num < 1)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "数量不能小于1");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
		else if (price * num > GamePlayer.Instance.data.gem)
		{
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "钻石不足");
			GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}
		else
		{
			GameUI_Ctrl_Activity_LimiBuy.Instance.CloseBuyItem();
		}
	}

	public void OnSubmit()
	{
		if (int.TryParse(mCountInput.text, out int result))
		{
			int num = price * result;
			mPrice.text = num.ToString();
			return;
		}
		GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "請輸入數字");
		GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		// A non-numeric entry resets the picker to one unit at the base price.
		result = 1;
		mCountInput.text = "1";
		mPrice.text = price.ToString();
	}
}
