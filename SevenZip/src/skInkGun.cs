/*
 * Launches one TrackMovement projectile from the caster's LaunchAnchor at the primary target's
 * BodyAnchor and, when triggered, drops TxHit at that target point. The target point is a copy
 * taken in Run, so a target that moves after the cast does not redirect it.
 */
using UnityEngine;

public class skInkGun : sk {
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
        go.SetActive (false);

        go.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;

        // Launch is given its target while the object is still inactive.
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
