/*
 * Multi-target skill. Run records the caster's launch anchor and one body-anchor position per
 * secondary target. LaunchTrigger spawns TxBody at the TargetCenter of the caster's current area.
 * OnTrigger spawns one TxHit per recorded position and applies the effects through skDt.
 */
using System.Collections.Generic;
using UnityEngine;

public class skThrowEgg : sk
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
    List<Vector3> TxLaunchAnchor = new List<Vector3>();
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
        // The list is cleared first so a repeated Run does not keep positions from an earlier
        // cast.
        TxLaunchAnchor.Clear();
        for (int i = 0; i < CurrentDt.SecondryTarget.Count; i++)
        {
            TxLaunchAnchor.Add(CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.BodyAnchor.position);
        }
    }


    /// <summary>
    /// 爆炸特效
    /// </summary>
    void TxExplow()
    {
        // With three secondary targets, three hit effects appear; an empty list spawns none, yet
        // the effects are still applied.
        for (int i = 0; i < TxLaunchAnchor.Count; i++)
        {
            var a = Instantiate(TxHit) as GameObject;
            a.SetActive(false);
            a.transform.position = TxLaunchAnchor[i];
            a.SetActive(true);
        }

    }

    /// <summary>
    /// 發射身體
    /// </summary>
    void LaunchBody()
    {
        var a = Instantiate(TxBody) as GameObject;
        a.SetActive(false);
        // The body appears at the area's TargetCenter, not at the caster or at any single target.
        a.transform.position = CurrentDt.SKCaster.CurrentArea.TargetCenter.position;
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
