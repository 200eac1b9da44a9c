/*
 * Fires one TrackMovement projectile per secondary target, each from the caster's current
 * LaunchAnchor toward that target's BodyAnchor as cached by Run. OnTrigger then forwards to
 * CurrentDt.OnTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class skLiquidRing : sk {
    public GameObject TxBody;
    public GameObject TxHit;
    TrackMovement Launcher;

    Vector3 TxStartAnchor = Vector3.zero;
    List<Vector3> TxLaunchAnchor = new List<Vector3>();



    public override void Run(){
        GetStartAnchor ();
        GetLaunchAnchor ();
        CmdReady();
        Next();
    }

    void GetStartAnchor(){ TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position; }

    /// <summary>
    /// This list is cleared and refilled, so each launch gets one projectile per current secondary target.
    /// </summary>
    void GetLaunchAnchor(){ 
        TxLaunchAnchor.Clear();
        for (int i=0; i<CurrentDt.SecondryTarget.Count; i++) {
            TxLaunchAnchor.Add(CurrentDt.SecondryTarget [i].SHELL.CHARFRAME.BodyAnchor.position);
        }
    }

    void LaunchBody(){
        // For example, three cached anchors give three projectiles that share one start point,
        // each with its own destination; an empty list launches nothing.
        for (int i=0; i<TxLaunchAnchor.Count; i++) {
            GameObject go = (GameObject)Instantiate (TxBody);
            go.SetActive (false);

            go.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;

            // Overwritten on each pass, so after the loop Launcher refers only to the last
            // projectile's component.
            Launcher = go.GetComponent<TrackMovement>();
            Launcher.Launch(TxLaunchAnchor[i]);

            go.SetActive (true);
        }
    }

    void TxExplow(){
        
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
