/*
 * Spawns one TxBody instance at each secondary target's StepAnchor, with positions captured by Run
 * before CmdReady and Next. Without a prior Run the list is empty and launching creates nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class skMagicBeam : sk {
    public GameObject TxBody;
    public GameObject TxHit;

    List<Vector3> TxLaunchAnchor = new List<Vector3>();



    public override void Run(){
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    void GetLaunchAnchor(){ 
        // Rebuilt from scratch on each Run, so the list length equals the secondary target count
        // at cast time.
        TxLaunchAnchor.Clear ();
        for (int i=0; i<CurrentDt.SecondryTarget.Count; i++) {
            TxLaunchAnchor.Add (CurrentDt.SecondryTarget [i].SHELL.CHARFRAME.StepAnchor.position);
        }
    }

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
