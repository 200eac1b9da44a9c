/*
 * Emits a single TxBody at the caster's LaunchAnchor, rotated to the caster's SHELL facing. Run
 * also records each secondary target's BodyAnchor and the caster's start point, but LaunchBody
 * reads the launch point live, so caster movement after Run is reflected.
 */
using UnityEngine;
using System.Collections.Generic;

public class skNoise : sk {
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
        
        go.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;

        // Without this rotation the body keeps the prefab's own orientation.
        go.transform.rotation = CurrentDt.SKCaster.SHELL.transform.rotation;
        go.SetActive (true);
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
