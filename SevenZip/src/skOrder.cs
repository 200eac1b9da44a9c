/*
 * Run records the caster's HeadUp position and then calls CmdReady and Next; OnTrigger calls
 * TxExplow and forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skOrder : sk {
    public GameObject TxBody;
    public GameObject TxHit;

    Vector3 TxLaunchAnchor = Vector3.zero;



    public override void Run(){
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    void GetLaunchAnchor(){ TxLaunchAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.HeadUp.position; }

    void LaunchBody(){

    }

    void TxExplow(){

    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
