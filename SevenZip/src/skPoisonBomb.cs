/*
 * Lobs one TrackMovement projectile from the caster's LaunchAnchor to the centre of the caster's
 * current target area and, when triggered, spawns TxHit at that centre. The centre is copied in
 * Run, so later changes to the area do not move the impact.
 */
using UnityEngine;

public class skPoisonBomb : sk {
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

    void GetLaunchAnchor(){ TxLaunchAnchor = CurrentDt.SKCaster.CurrentArea.TargetCenter.position; }

    void LaunchBody(){
        GameObject go = (GameObject)Instantiate (TxBody);
        go.SetActive (false);

        go.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;

        Launcher = go.GetComponent<TrackMovement>();
        Launcher.Launch(TxLaunchAnchor);

        go.SetActive (true);
    }

    void TxExplow(){
        // Created active and moved afterwards, so any Awake or OnEnable on it runs at the prefab's
        // stored position.
        GameObject go = (GameObject)Instantiate (TxHit);
        go.transform.position = TxLaunchAnchor;
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
