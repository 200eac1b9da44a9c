/*
 * Creates a TxChain effect at the caster's HeadUp and links it to the primary target's StepAnchor,
 * then on trigger spawns TxHit at that same target point. Both ends are copied in Run, so the
 * chain spans where caster and target stood at cast time.
 */
using UnityEngine;

public class skHeartEye : sk {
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

    void GetStartAnchor(){ TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.HeadUp.position; }

    void GetLaunchAnchor(){ TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.StepAnchor.position; }

    void LaunchBody(){
        TxChain LinkChain;

        GameObject go = (GameObject)Instantiate (TxBody);
        go.SetActive (false);

        go.transform.position = TxStartAnchor;

        go.SetActive (true);

        // SetLinkPos runs after activation, so the instance's OnEnable does not yet see the link
        // position from this call.
        LinkChain = go.GetComponent<TxChain>();
        LinkChain.SetLinkPos(TxLaunchAnchor);
    }

    void TxExplow(){
        GameObject go = (GameObject)Instantiate (TxHit);
        go.SetActive (false);
        go.transform.position = TxLaunchAnchor;
        go.SetActive (true);
    }

    public override void LaunchTrigger() { LaunchBody (); }
    public override void OnTrigger() { TxExplow (); CurrentDt.OnTrigger(); }
}
