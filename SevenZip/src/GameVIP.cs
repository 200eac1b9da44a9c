/// <summary>
/// Forwards charge requests to ServerVIP. When the server reports success, it raises
/// gameChargeOkCallBack and then notifies GameUI_CallBack. The server handler is attached in Init
/// only on first login, so repeated Init calls do not attach it again. IfFirstCharge is true only
/// when the first-pay state is HAVEGETAWARD.
/// </summary>
public class GameVIP : GameBase
{
	private GameVIP()
	{
	}

	public static GameVIP Ins
	{
		get
		{
			if (instance == null)
			{
				instance = new GameVIP();
			}
			return instance;
		}
	}

	public override void Init()
	{
		base.Init();
		if (!InitData.Instance.firstLogin)
		{
			return;
		}
		ServerVIP.Ins.serverChargeOkCallBack += new ServerVIP.ServerChargeOkCallBack(ChargeOkCallBack);
	}

	public override void InitGameData()
	{
		base.InitGameData();
	}

	public void Charge(int gemsCount)
	{
		ServerVIP.Ins.Charge(gemsCount);
	}

	public void ChargeOkCallBack()
	{
		if (gameChargeOkCallBack != null)
		{
			gameChargeOkCallBack();
		}
		GameUI_CallBack.Instance.ChargeSuccess();
	}

	public bool IfFirstCharge()
	{
		return ServerVIP.Ins.GetFirstPayState == FirstPayState.HAVEGETAWARD;
	}

	private static GameVIP instance;

	public GameVIP.GameChargeOkCallBack gameChargeOkCallBack;

	public delegate void GameChargeOkCallBack();
}
