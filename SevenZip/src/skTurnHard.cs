/*
 * Multi-target skill. Run records each secondary target's StepAnchor position and starts the cmd
 * sequence. LaunchTrigger spawns one TxBody at each position, and OnTrigger only applies the
 * effects through skDt because the hit helper is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class skTurnHard : sk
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
    List<Vector3> TxLaunchAnchor = new List<Vector3>();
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
        // The list is cleared before refilling, so each Run reflects only the current secondary
        // targets.
        TxLaunchAnchor.Clear();
        for (int i = 0; i < CurrentDt.SecondryTarget.Count; i++)
        {
            TxLaunchAnchor.Add(CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.StepAnchor.position);
        }
    }

    /// <summary>
    /// 發射身體
    /// </summary>
    void LaunchBody()
    {
        // For example, two secondary targets give two bodies, one at each StepAnchor; with none,
        // nothing spawns.
        for (int i = 0; i < TxLaunchAnchor.Count; i++)
        {
            var a = Instantiate(TxBody) as GameObject;
            a.SetActive(false);
            a.transform.position = TxLaunchAnchor[i];
            a.SetActive(true);
        }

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
