/*
 * Places one TxBody instance at the primary target's StepAnchor on launch; Run records that
 * position first, and OnTrigger forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skKingShield : sk {
    public GameObject TxBody;

    Vector3 TxLaunchAnchor = Vector3.zero;



    public override void Run(){
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    void GetLaunchAnchor(){ TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.StepAnchor.position; }

    void LaunchBody(){
        GameObject go = (GameObject)Instantiate (TxBody);
        // Held inactive until moved, so OnEnable on re-activation runs at the target spot.
        go.SetActive (false);

        go.transform.position = TxLaunchAnchor;

        go.SetActive (true);
    }

    void TxExplow(){
        
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
