/*
 * Run records the caster's HeadUp position and starts the cmd sequence. LaunchTrigger spawns
 * TxBody at that point, and OnTrigger only applies the effects through skDt because the hit helper
 * is empty.
 */
using UnityEngine;

public class skTurnRound : sk
{ 
    #region 資料
    /// <summary>
    /// 身體
    /// </summary>
    public GameObject TxBody = null;
    /// <summary>
    /// 撞擊特效
    /// </summary>
    public GameObject TxHit = null;
    /// <summary>
    /// 落點
    /// </summary>
    Vector3 TxLaunchAnchor = Vector3.zero;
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
        // The point is taken from the caster, not a target, and is fixed at Run, so later movement
        // does not shift where the body appears.
        TxLaunchAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.HeadUp.position;
    }

    /// <summary>
    /// 發射身體
    /// </summary>
    void LaunchBody()
    {
        var a = Instantiate(TxBody) as GameObject;
        a.SetActive(false);
        a.transform.position = TxLaunchAnchor;
        a.SetActive(true);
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
