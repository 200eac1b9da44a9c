using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns one body effect at the step anchor of each secondary target.
/// </summary>
public class skPoisonDart : sk {
    public GameObject TxBody;
    public GameObject TxHit;

    List<Vector3> TxLaunchAnchor = new List<Vector3>();



    /// <summary>
    /// Anchors are collected before CmdReady and Next.
    /// </summary>
    public override void Run(){
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    /// <summary>
    /// This list is cleared and refilled on each cast, so only the current targets get effects on the
    /// next launch.
    /// </summary>
    void GetLaunchAnchor(){ 
        TxLaunchAnchor.Clear ();
        for (int i=0; i<CurrentDt.SecondryTarget.Count; i++) {
            TxLaunchAnchor.Add (CurrentDt.SecondryTarget [i].SHELL.CHARFRAME.StepAnchor.position);
        }
    }

    /// <summary>
    /// One clone per stored anchor, each positioned while inactive.
    /// </summary>
    void LaunchBody(){
        for (int i=0; i<TxLaunchAnchor.Count; i++) {
            GameObject go = (GameObject)Instantiate (TxBody);
            go.SetActive (false);

            go.transform.position = TxLaunchAnchor [i];

            go.SetActive (true);
        }
    }

    void TxExplow(){
        
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
