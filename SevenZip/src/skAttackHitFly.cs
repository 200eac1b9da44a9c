/*
 * Hit skill. Run fixes the primary target's body-anchor position and starts the cmd sequence.
 * OnTrigger spawns TxHit at that position, passes the target's transform to its TxExplowAss,
 * shakes the camera and applies the queued effects through skDt. LaunchTrigger does nothing.
 */
using UnityEngine;

public class skAttackHitFly : sk
{
    #region 資料
    /// <summary>
    /// 撞擊特效
    /// </summary>
    public GameObject TxHit = null;
    /// <summary>
    /// 身體
    /// </summary>
    public GameObject TxBody = null;
    /// <summary>
    /// 發射器
    /// </summary>
    TxExplowAss Launcher = null;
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
        // The position is read once, at Run, so a target that moves afterwards still gets the
        // effect at the old spot.
        TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.BodyAnchor.position;
    }

    /// <summary>
    /// 爆炸特效
    /// </summary>
    void TxExplow()
    {
        var a = Instantiate(TxHit) as GameObject;
        a.SetActive(false);
        a.transform.position = TxLaunchAnchor;
        Launcher = a.GetComponent<TxExplowAss>();
        a.SetActive(true);
        Launcher.ExplowAss(CurrentDt.PrimaryTarget.SHELL.transform);
    }
    #endregion
    #region 觸發
    public override void LaunchTrigger()
    {
    }

    public override void OnTrigger()
    {
        TxExplow();
        Camera3D.Ins.Shock();
        CurrentDt.OnTrigger();
    }
    #endregion
}
