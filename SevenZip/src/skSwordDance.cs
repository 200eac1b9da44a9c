/*
 * Run captures the body-anchor positions of the caster and the primary target and starts the cmd
 * sequence. LaunchTrigger spawns TxBody as a child of the caster's body anchor, gives its
 * TrackMovement the caster's shell as TRoot and launches it toward the target. OnTrigger spawns
 * TxHit at the target anchor and applies the effects, with no camera shake.
 */
using UnityEngine;

public class skSwordDance : sk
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
        TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.BodyAnchor.position;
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
        TrackMovement t = null;
        var a = Instantiate(TxBody) as GameObject;
        a.SetActive(false);
        a.transform.parent = CurrentDt.SKCaster.SHELL.CHARFRAME.BodyAnchor.transform;
        a.transform.localPosition = Vector3.zero;
        // The world position overrides the zeroed local one, so the body starts where the anchor
        // was at Run, not where it is now.
        a.transform.position = TxStartAnchor;
        a.SetActive(true);
        t = a.GetComponent<TrackMovement>();
        // TRoot is set before Launch, so the movement starts with its root already assigned.
        t.TRoot = CurrentDt.SKCaster.SHELL.transform;
        t.Launch(TxLaunchAnchor);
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
        CurrentDt.OnTrigger();
    }
    #endregion
}
