/*
 * Places one TxBody instance at the centre of the caster's current target area, copied during Run,
 * and forwards OnTrigger to CurrentDt.OnTrigger.
 */
using UnityEngine;

public class skPsychicCrash : sk {
    public GameObject TxStart;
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
        go.SetActive (false);

        // Uses the cached centre, so an area change after Run does not move the effect.
        go.transform.position = TxLaunchAnchor;

        go.SetActive (true);
    }

    void TxExplow(){
        
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
