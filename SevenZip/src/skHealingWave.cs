/*
 * Spawns a single TxBody instance above the caster, at the HeadUp position Run recorded; calling
 * LaunchTrigger before Run places it at the world origin.
 */
using UnityEngine;

public class skHealingWave : sk {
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
        GameObject go = (GameObject)Instantiate (TxBody);
        // Inactive while positioned, so the instance's OnEnable, rerun by SetActive(true), sees
        // its final spot.
        go.SetActive (false);

        go.transform.position = TxLaunchAnchor;

        go.SetActive (true);
    }

    void TxExplow(){
        
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
