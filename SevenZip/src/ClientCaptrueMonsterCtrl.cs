/// <summary>
/// 领域等级 可以捕捉宠物的客户端表
/// </summary>
public class ClientCaptrueMonsterCtrl
{
    /// <summary>
    /// Any zone flag above zero puts this card in that zone's list when the tables load.
    /// </summary>
    public string cardId;
    /// <summary>
    /// 是否可以出现在深处
    /// </summary>
    public int isDeep;
    /// <summary>
    /// 是否可以出现在边境
    /// </summary>
    public int isMargin;
    /// <summary>
    /// 是否可以出现在中部
    /// </summary>
    public int isMiddle;
    public int keepSecond;
    public int geniusBall;
    public int superBall;
    public int grandBall;
}
