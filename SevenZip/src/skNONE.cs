/*
 * Launching spawns nothing; on trigger a TxHit instance appears at the caster's HeadUp position
 * cached by Run, and then CurrentDt.OnTrigger is called.
 */
using UnityEngine;

public class skNONE : sk {
    public GameObject TxHit;

    Vector3 TxLaunchAnchor = Vector3.zero;



    public override void Run(){
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    void GetLaunchAnchor(){ TxLaunchAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.HeadUp.position; }

    void TxExplow(){
        GameObject go = (GameObject)Instantiate (TxHit);
        go.transform.position = TxLaunchAnchor;
    }

    public override void LaunchTrigger() { }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
