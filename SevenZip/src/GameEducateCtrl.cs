using UnityEngine;

public class GameEducateCtrl 
{
    /// <summary>
    /// 是否已经开放
    /// </summary>
    public bool open;
    /// <summary>
    /// 训练宠物
    /// </summary>
    public GameCardCtrl card;
    /// <summary>
    /// 训练类型
    /// </summary>
    public EducationType type;
    /// <summary>
    /// 训练状态
    /// </summary>
    public EducateQueueState state;
    /// <summary>
    /// 剩余时间(秒)
    /// </summary>
    public int leftTime;
    /// <summary>
    /// 训练花费
    /// </summary>
    public int eduPrice;
    /// <summary>
    /// 训练速度
    /// </summary>
    public double expptm;
    /// <summary>
    /// 训练花费的钱类型
    /// </summary>
    public EducationPriceType eduPriceType;
    /// <summary>
    /// 总周期训练时间
    /// </summary>
    public int trainHours;

    /// <summary>
    /// Marks the slot open; training fields are filled only when a pet entity id is positive,
    /// otherwise they keep their defaults.
    /// </summary>
    public void Init(ServerCardTrainerCtrl data)
    {
        open = true;
        if (data.cardEntityId > 0)
        {
            // trainerIdx is 1-based, so trainerIdx 1 gives the first EducationType value.
            this.type = (EducationType)(data.trainerIdx - 1);
            // The card must already be loaded in GameCards, or the lookup throws.
            this.card = GameCards.Instance.dic[data.cardEntityId.ToString()];
            this.state = EducateQueueState.INEDUCATE;
            this.leftTime = data.leftSeconds;
            this.expptm = data.speed;
            this.trainHours = data.hours;
            this.eduPriceType = EducationPriceType.COIN;
            // Price is always in coin and depends only on the player level.
            this.eduPrice = ClientEducate.Instance.GetNeedMoney(GamePlayer.Instance.data.playerLevel);
        }
    }

    /// <summary>
    /// Shallow copy: the clone shares the same card object.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

}
