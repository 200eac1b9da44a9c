/*
 * Area skill. Run records the Center of the caster's current area and starts the cmd sequence.
 * LaunchTrigger hides the land through LandController and spawns TxBody at that center. OnTrigger
 * shows the land again and applies the effects through skDt.
 */
using UnityEngine;

public class skUniversePower : sk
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
        TxLaunchAnchor = CurrentDt.SKCaster.CurrentArea.Center.position;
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
        // The land is hidden before the body spawns and is shown again only from OnTrigger, so a
        // cast that never triggers leaves it hidden.
        LandController.Ins.Hide();
        LaunchBody();
    }

    public override void OnTrigger()
    {
        TxExplow();
        LandController.Ins.Show();
        CurrentDt.OnTrigger();
    }
    #endregion
}
