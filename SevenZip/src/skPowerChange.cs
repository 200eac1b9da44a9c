/*
 * Spawns a TxPowerChange effect at the caster's LaunchAnchor and hands it both ends of its path,
 * that anchor and the primary target's StepAnchor, both copied in Run.
 */
using UnityEngine;

public class skPowerChange : sk {
    public GameObject TxBody;
    public GameObject TxHit;

    Vector3 TxStartAnchor = Vector3.zero;
    Vector3 TxLaunchAnchor = Vector3.zero;



    public override void Run(){
        GetStartAnchor ();
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    void GetStartAnchor(){ TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position; }

    void GetLaunchAnchor(){ TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.StepAnchor.position; }

    void LaunchBody(){
        TxPowerChange TxLaunch;


        GameObject go = (GameObject)Instantiate (TxBody);
        go.SetActive (false);

        go.transform.position = TxStartAnchor;

        go.SetActive (true);

        // Launch is called after activation, so OnEnable on the instance runs before it knows its
        // start and end points.
        TxLaunch = go.GetComponent<TxPowerChange>();
        TxLaunch.Launch(TxStartAnchor, TxLaunchAnchor);
    }

    void TxExplow(){
        
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
