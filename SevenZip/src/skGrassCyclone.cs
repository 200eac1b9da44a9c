/*
 * Places one TxBody instance on each secondary target's StepAnchor at launch, using positions Run
 * recorded before CmdReady and Next; OnTrigger hands off to CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skGrassCyclone : sk {
    public GameObject TxBody;
    public GameObject TxHit;

    List<Vector3> TxLaunchAnchor = new List<Vector3>();



    public override void Run(){
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    void GetLaunchAnchor(){ 
        TxLaunchAnchor.Clear ();
        for (int i=0; i<CurrentDt.SecondryTarget.Count; i++) {
            TxLaunchAnchor.Add (CurrentDt.SecondryTarget [i].SHELL.CHARFRAME.StepAnchor.position);
        }
    }

    void LaunchBody(){
        // Iterates the cached list, not SecondryTarget, so targets added after Run get nothing; an
        // empty list spawns no instances.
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
