/*
 * Spawns one TxBody instance at the SelfCenter of the caster's current area, a position Run
 * records; launching before any Run puts it at the world origin.
 */
using UnityEngine;

public class skProtectSmoke : sk {
    public GameObject TxBody;
    public GameObject TxHit;

    Vector3 TxLaunchAnchor = Vector3.zero;



    public override void Run(){
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    void GetLaunchAnchor(){ TxLaunchAnchor = CurrentDt.SKCaster.CurrentArea.SelfCenter.position; }

    void LaunchBody(){
        GameObject go = (GameObject)Instantiate (TxBody);
        // Inactive during placement, so OnEnable on re-activation sees the SelfCenter position.
        go.SetActive (false);

        go.transform.position = TxLaunchAnchor;

        go.SetActive (true);
    }

    void TxExplow(){
        
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
