/*
 * Emits one TxBody from the caster's LaunchAnchor, turned to match the caster's SHELL rotation,
 * and on trigger spawns a TxHit at each secondary target's BodyAnchor. Target positions are cached
 * by Run, while the launch point is read live in LaunchBody.
 */
using UnityEngine;
using System.Collections.Generic;

public class skICEBreathing : sk {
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
        // One hit per cached anchor: two secondary targets at Run yield two TxHit instances, and
        // zero targets yield none.
        for (int i=0; i<TxLaunchAnchor.Count; i++) {
            GameObject go = (GameObject)Instantiate (TxHit);
            go.SetActive (false);
            go.transform.position = TxLaunchAnchor[i];
            go.SetActive (true);
        }
    }

    void LaunchBody(){
        GameObject go = (GameObject)Instantiate (TxBody);
        go.SetActive (false);
        
        go.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;

        // Copying the caster's rotation points the body the way the caster faces.
        go.transform.rotation = CurrentDt.SKCaster.SHELL.transform.rotation;
        go.SetActive (true);
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
