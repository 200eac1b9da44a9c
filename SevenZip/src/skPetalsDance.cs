/*
 * Places one TxBody instance at the centre of the caster's current target area, as recorded by
 * Run, rather than on any single character; OnTrigger forwards to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skPetalsDance : sk {
    public GameObject TxBody;
    public GameObject TxHit;

    Vector3 TxLaunchAnchor = Vector3.zero;



    public override void Run(){
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    void GetLaunchAnchor(){ TxLaunchAnchor = CurrentDt.SKCaster.CurrentArea.TargetCenter.position; }

    void LaunchBody(){
        GameObject go = (GameObject)Instantiate (TxBody);
        // Positioned while inactive, so re-enabling runs OnEnable at the area centre.
        go.SetActive (false);

        go.transform.position = TxLaunchAnchor;
        
        go.SetActive (true);
    }

    void TxExplow(){
        
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
