/*
 * Ranged attack. Run captures the caster's launch anchor and the primary target's body anchor,
 * then starts the cmd sequence. LaunchTrigger spawns TxBody at the caster's launch anchor and
 * sends it toward the target anchor through TrackMovement. OnTrigger spawns TxHit at that anchor,
 * shakes the camera and applies the effects through skDt.
 */
using UnityEngine;

public class skRangeAttackBody : sk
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
    /// 出發點,用鑽石,旋風的飛行
    /// </summary>
    Vector3 TxStartAnchor = Vector3.zero;
    /// <summary>
    /// 落點
    /// </summary>
    Vector3 TxLaunchAnchor = Vector3.zero;
    /// <summary>
    /// 發射器
    /// </summary>
    TrackMovement Launcher = null;
    #endregion
    #region 系統
    public override void Run()
    {
        GetStartAnchor();
        GetLaunchAnchor();
        CmdReady();
        Next();
    }

    /// <summary>
    /// 鎖定發射點
    /// </summary>
    void GetStartAnchor()
    {
        TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
    }

    /// <summary>
    /// 鎖定落點
    /// </summary>
    void GetLaunchAnchor()
    {
        TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.BodyAnchor.position;
    }


    /// <summary>
    /// 發射身體
    /// </summary>
    void LaunchBody()
    {
        var a = Instantiate(TxBody) as GameObject;
        a.SetActive(false);
        // The launch anchor is read live here instead of using TxStartAnchor, so a caster that
        // moved since Run launches from its current spot.
        a.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
        Launcher = a.GetComponent<TrackMovement>();
        // Launch is called while the object is still inactive; the object only becomes active
        // afterwards.
        Launcher.Launch(TxLaunchAnchor);
        a.SetActive(true);
    }

    /// <summary>
    /// 爆炸特效
    /// </summary>
    void TxExplow()
    {
        var a = Instantiate(TxHit) as GameObject;
        a.SetActive(false);
        a.transform.position = TxLaunchAnchor;
        a.SetActive(true);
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
        Camera3D.Ins.Shock();
        CurrentDt.OnTrigger();
    }
    #endregion

}
