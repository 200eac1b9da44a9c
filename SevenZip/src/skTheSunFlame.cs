using UnityEngine;

/// <summary>
/// Beam skill. Run records the caster's HeadUp position and the primary target's body anchor and
/// starts the cmd sequence. LaunchTrigger spawns TxBody at HeadUp and links its TxBeam to the
/// target anchor. OnTrigger spawns TxHit at the target anchor and applies the effects through skDt.
/// </summary>
public class skTheSunFlame : sk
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
    Vector3 TxBridgeAnchor = Vector3.zero;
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
        // The position is held in TxBridgeAnchor; the beam starts here rather than from the
        // caster's launch anchor.
        TxBridgeAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.HeadUp.position;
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
        a.transform.position = TxBridgeAnchor;
        a.SetActive(true);
        // The link position is set only after activation, unlike the TrackMovement skills, which
        // launch while inactive.
        var t = a.GetComponent<TxBeam>();
        t.SetLinkPos(TxLaunchAnchor);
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
