/*
 * Ranged skill. Run captures the caster's launch anchor and the primary target's body anchor and
 * starts the cmd sequence. LaunchTrigger spawns TxBody at the caster's current launch anchor and
 * launches it toward the target through TrackMovement. OnTrigger spawns TxHit at the target anchor
 * and applies the effects, without a camera shake.
 */
using UnityEngine;

public class skTheSolution : sk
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
        // The anchor is fixed at Run, so both the flight and the hit effect aim at where the
        // target was then.
        TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.BodyAnchor.position;
    }


    /// <summary>
    /// 發射身體
    /// </summary>
    void LaunchBody()
    {
        var a = Instantiate(TxBody) as GameObject;
        a.SetActive(false);
        a.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
        Launcher = a.GetComponent<TrackMovement>();
        // Launch runs while the body is still inactive; activation comes last.
        Launcher.Launch(TxLaunchAnchor);
        a.SetActive(true);
    }

    /// <summary>
    /// 爆炸特效
    /// </summary>
    void TxExplow()
    {
        var a = Instantiate(TxHit) as GameObject;
        // The hit effect is placed without first being toggled off.
        a.transform.position = TxLaunchAnchor;
    }
    #endregion


    #region 觸發
    public override void LaunchTrigger()
    {
        LaunchBody();
    }

    /// <summary>
    /// 落下的時候
    /// </summary>
    public override void OnTrigger()
    {
        TxExplow();
        CurrentDt.OnTrigger();
    }
    #endregion
}
