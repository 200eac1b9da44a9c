using UnityEngine;

/// <summary>
/// Reports the player's steps (account made, role made, log-in, level, payment) to the channel's
/// analytics once Init has been called, which SDKManager does on a phone with a channel SDK.
/// </summary>
public class StatisticsManager
{
	private static StatisticsManager ins;
	public static StatisticsManager Ins
	{
		get
		{
			if (ins == null)
			{
				ins = new StatisticsManager();
			}
			return ins;
		}
	}

	private bool inited;

	public void Init()
	{
		inited = true;
	}

	public void Register()
	{
		Submit("register");
	}

	public void CreateRole()
	{
		Submit("createRole");
	}

	public void Login()
	{
		if (!inited)
			return;
		TDGAAccount.SetAccount(GamePlayer.Instance.data.playerId);
		Submit("login");
	}

	public void Upgarde()
	{
		Submit("levelUp");
	}

	public void Pay(string amount, string orderId)
	{
		Submit("pay " + amount + " " + orderId);
	}

	private void Submit(string step)
	{
		if (!inited)
			return;
		GamePlayerCtrl data = GamePlayer.Instance.data;
		Debug.Log("Statistics " + step + " player:" + data.playerId + " name:" + data.playerName + " level:" + data.playerLevel + " server:" + NetBase.GetServerIndex());
	}
}
