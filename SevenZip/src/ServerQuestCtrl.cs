/// <summary>
/// Plain data holders for quest state: a current quest's count and creation time, the daily
/// snapshot with points and award flags, and per-type task counts.
/// </summary>
public class ServerCurrentQuestCtrl
{
    public int count;
    public int createTime;
}

public class ServerDailyQuestDataCtrl
{
    //跑环任务活跃度
    public int point;
    //跑环任务数据	
    public ServerDailyTaskBeans[] dailyTaskBeans;
    //奖励领取情况
    public string[] isAwards;
}

public class ServerDailyTaskBeans
{
    /** 
	 * 任务类型枚举值
	 * 必须和SceneType中的值一致
	 */
    public int type;
    //次数
    public int count;
}
