/*
 * Releases one TxBody from the caster's LaunchAnchor, facing the same way as the caster's SHELL.
 * Run snapshots the caster's start point and each secondary target's BodyAnchor before CmdReady
 * and Next; OnTrigger forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skPoisonFog : sk {
    public GameObject TxBody;
    public GameObject TxHit;

    Vector3 TxStartAnchor = Vector3.zero;
    List<Vector3> TxLaunchAnchor = new List<Vector3>();



    public override void Run(){
        GetStartAnchor ();
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    void GetStartAnchor(){ TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position; }

    void GetLaunchAnchor(){ 
        TxLaunchAnchor.Clear ();
        for (int i=0; i<CurrentDt.SecondryTarget.Count; i++) {
            TxLaunchAnchor.Add (CurrentDt.SecondryTarget [i].SHELL.CHARFRAME.BodyAnchor.position);
        }
    }

    void TxExplow(){
        
    }

    void LaunchBody(){
        GameObject go = (GameObject)Instantiate (TxBody);
        go.SetActive (false);
        
        // Read again here rather than taken from TxStartAnchor, so the body starts where the
        // caster is at launch, not where it was at Run.
        go.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;

        go.transform.rotation = CurrentDt.SKCaster.SHELL.transform.rotation;
        go.SetActive (true);
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
