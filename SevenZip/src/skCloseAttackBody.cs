/*
 * Close attack. Run fixes the primary target's body-anchor position and starts the cmd sequence.
 * OnTrigger spawns TxHit at that position, shakes the camera and lets skDt apply the effects.
 * LaunchTrigger is empty.
 */
using UnityEngine;

public class skCloseAttackBody : sk
{
    #region 資料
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
        TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.BodyAnchor.position;
    }

    /// <summary>
    /// 爆炸特效
    /// </summary>
    void TxExplow()
    {
        var a = Instantiate(TxHit) as GameObject;
        // Unlike most sibling skills, this instance is moved without first being toggled off.
        a.transform.position = TxLaunchAnchor;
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
