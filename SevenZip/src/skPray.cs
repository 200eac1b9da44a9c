/*
 * Places a TxPray effect at the caster area's SelfCenter, turns it to BOARD.Dir's rotation, and
 * starts it with Pray once it is active.
 */
using UnityEngine;

public class skPray : sk {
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
        TxPray P;

        GameObject go = (GameObject)Instantiate (TxBody);
        go.SetActive (false);

        go.transform.position = TxLaunchAnchor;

        go.transform.rotation = CurrentDt.SKCaster.BOARD.Dir.rotation;
        // Fetched before activation, but Pray is called afterwards, so the effect's OnEnable has
        // already run when Pray starts it.
        P = go.GetComponent<TxPray> ();
        go.SetActive (true);
        P.Pray ();
    }

    void TxExplow(){
        
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
