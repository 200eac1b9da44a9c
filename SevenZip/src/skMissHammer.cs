/*
 * Drops one TxBody instance at the HeadUp anchor of each secondary target, using positions copied
 * during Run. Without a prior Run nothing spawns, and OnTrigger forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skMissHammer : sk {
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
            TxLaunchAnchor.Add (CurrentDt.SecondryTarget [i].SHELL.CHARFRAME.HeadUp.position);
        }
    }

    void LaunchBody(){
        // Each instance is positioned while inactive; with two targets at Run, two bodies appear,
        // one per recorded HeadUp position.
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
