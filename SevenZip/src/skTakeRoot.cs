/*
 * Run, LaunchTrigger and OnTrigger keep the common skill flow, but the anchor, body and hit
 * helpers are empty. The skill therefore only runs its cmd sequence and applies the effects
 * through skDt.
 */
using UnityEngine;

public class skTakeRoot : sk
{
    #region 資料
    #endregion
    #region 系統
    public override void Run()
    {
        GetLaunchAnchor();
        CmdReady();
        Next();
    }

    /// <summary>
    /// 鎖定落點
    /// </summary>
    void GetLaunchAnchor()
    {
    }

    /// <summary>
    /// 發射身體
    /// </summary>
    void LaunchBody()
    {
    }

    /// <summary>
    /// 爆炸特效
    /// </summary>
    void TxExplow()
    {
    }
    #endregion
    #region 觸發
    public override void LaunchTrigger()
    {
        LaunchBody();
    }

    public override void OnTrigger()
    {

        TxExplow();
        CurrentDt.OnTrigger();
    }
    #endregion
}
