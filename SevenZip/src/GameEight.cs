/// <summary>
/// Relays two reward flows between ServerEight and the UI: claiming one of the eight freshman
/// rewards by position, and claiming the two-day reward for a chosen pet. Server callbacks are
/// re-raised as this class's events. IfShowEightAward hides the first flow once the server's
/// freshmanBonusList holds 8 entries. IfShowTwoDayAward hides the second once
/// twoDayBonus.awardTwoDayBonus is set.
/// </summary>
public class GameEight : GameBase
{
    static GameEight instance;

    private GameEight()
    {

    }

    public delegate void GameEightAwardOkCallBack(int index, string id);
    public event GameEightAwardOkCallBack gameEightAwardOkCallBack;

    public delegate void GameTwoDayAwardOkCallBack();
    public event GameTwoDayAwardOkCallBack gameTwoDayAwardOkCallBack;

    public static GameEight Instance
    {
        get
        {
            if (instance == null)
                instance = new GameEight();
            return instance;
        }
    }

    public override void Init()
    {
        base.Init();
        InitCallBack();
    }

    /// <summary>
    /// Subscribes only on first login, so reinitialising does not attach the server handlers twice.
    /// </summary>
    private void InitCallBack()
    {
        if (!InitData.Instance.firstLogin)
            return;

        ServerEight.Instance.eightAwardOkCallBack += Instance_eightAwardOkCallBack;
        ServerEight.Instance.twoDayAwardOkCallBack += Instance_twoDayAwardOkCallBack;
    }

    public override void InitGameData()
    {
        base.InitGameData();
    }


    public override void ClearData()
    {
        base.ClearData();
    }


    /// <summary>
    /// 8位萌友领奖励
    /// </summary>
    public void EightAward(int position)
    {
        ServerEight.Instance.EightAward(position);

    }

    void Instance_eightAwardOkCallBack(int index, string id)
    {
        if (this.gameEightAwardOkCallBack != null)
            this.gameEightAwardOkCallBack(index, id);
    }

    /// <summary>
    /// 选择2天对对word领奖励
    /// </summary>
    public void TwoDayAward(string petId)
    {
        ServerEight.Instance.TwoDayAward(petId);
    }

    void Instance_twoDayAwardOkCallBack()
    {
        if (this.gameTwoDayAwardOkCallBack != null)
            this.gameTwoDayAwardOkCallBack();
    }


    public bool IfShowTwoDayAward()
    {
        if (ServerEight.Instance.twoDayBonus.awardTwoDayBonus)
            return false;

        return true;
    }

    /// <summary>
    /// Only a count of exactly 8 hides the reward; any other count keeps it visible.
    /// </summary>
    public bool IfShowEightAward()
    {
        if (ServerEight.Instance.freshmanBonusList.Count == 8)
            return false;

        return true;
    }
}
