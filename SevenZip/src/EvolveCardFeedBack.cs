/// <summary>
/// Extends ServerFeedBackBase with the updated ServerCardCtrl and a gold integer.
/// </summary>
public class EvolveCardFeedBack : ServerFeedBackBase
{
    //进化卡牌的反馈
    public ServerCardCtrl update_card;

    public int gold;
}
