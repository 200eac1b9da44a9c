/*
 * Fires one TrackMovement projectile from the caster's LaunchAnchor toward the primary target's
 * BodyAnchor, then spawns TxHit there on trigger. Run must come first: before it, TxLaunchAnchor
 * is still Vector3.zero.
 */
using UnityEngine;

public class skGastricJuice : sk {
    public GameObject TxBody;
    public GameObject TxHit;
    TrackMovement Launcher;

    Vector3 TxStartAnchor = Vector3.zero;
    Vector3 TxLaunchAnchor = Vector3.zero;



    public override void Run(){
        GetStartAnchor ();
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    void GetStartAnchor(){ TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position; }

    void GetLaunchAnchor(){ TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.BodyAnchor.position; }

    void LaunchBody(){
        GameObject go = (GameObject)Instantiate (TxBody);
        // Kept inactive until position and launch target are set, so OnEnable handlers that run on
        // SetActive(true) see the final values.
        go.SetActive (false);

        go.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;

        Launcher = go.GetComponent<TrackMovement>();
        Launcher.Launch(TxLaunchAnchor);

        go.SetActive (true);
    }

    void TxExplow(){
        GameObject go = (GameObject)Instantiate (TxHit);
        go.transform.position = TxLaunchAnchor;
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
