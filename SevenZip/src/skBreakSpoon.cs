using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// On each LaunchTrigger, spawns an effect above each secondary target's head, at the HeadUp points
/// read in Run. OnTrigger adds no hit effect and only lets CurrentDt apply the skill's logic.
/// </summary>
public class skBreakSpoon : sk
{
    public GameObject TxBody;
    public GameObject TxHit;
    List<Vector3> TxLaunchAnchor = new List<Vector3>();

    public override void Run()
    {
        GetLaunchAnchor();
        CmdReady();
        Next();

    }
    private void GetLaunchAnchor()
    {
        TxLaunchAnchor.Clear();
        // Records one point per secondary target in list order; with no secondary targets, nothing
        // is spawned.
        for (int i = 0; i < CurrentDt.SecondryTarget.Count; i++)
        {
            TxLaunchAnchor.Add(CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.HeadUp.position);
        }
       
    }
    void LaunchBody()
    {
        for (int i = 0; i < TxLaunchAnchor.Count; i++)
        {
            GameObject body = (GameObject)Instantiate(TxBody);
            body.SetActive(false);
            body.transform.position = TxLaunchAnchor[i];
            body.SetActive(true);
        }        
    }
    void TxExplow()
    {
    }
    public override void LaunchTrigger()
    {
        LaunchBody();

    }

    public override void OnTrigger()
    {
        TxExplow();

        CurrentDt.OnTrigger();
    }

}
