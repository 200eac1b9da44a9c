/*
 * Fires one projectile from the caster's launch point to the caster area's TargetCenter, a point
 * read once in Run. On OnTrigger it places a hit effect at that point before CurrentDt applies the
 * skill's logic.
 */
using UnityEngine;


public class skAcidBomb : sk
{
    public GameObject TxBody;
    public GameObject TxHit;
    TrackMovement Launcher;
    Vector3 TxStartAnchor = Vector3.zero;
    Vector3 TxLaunchAnchor = Vector3.zero;

    public override void Run()
    {
        GetStartAnchor();
        GetLaunchAnchor();
        CmdReady();
        Next();

    }

    private void GetStartAnchor()
    {
        TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
    }

    private void GetLaunchAnchor()
    {
        TxLaunchAnchor = CurrentDt.SKCaster.CurrentArea.TargetCenter.position;
    }

    //开始发射弹体。
    void LaunchBody()
    {
        GameObject body = (GameObject)Instantiate(TxBody);
        body.SetActive(false);
        body.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
        Launcher = body.GetComponent<TrackMovement>();
        // The path is set while the object is still inactive, so it is in place before the object
        // is switched on.
        Launcher.Launch(TxLaunchAnchor);
        body.SetActive(true);
    }
    void TxExplow()
    {
        GameObject body = (GameObject)Instantiate(TxHit);
        body.SetActive(false);
        body.transform.position = TxLaunchAnchor;
        body.SetActive(true);
    }
    public override void LaunchTrigger()
    {
        LaunchBody();

    }

    public override void OnTrigger()
    {
        TxExplow();

        CurrentDt.OnTrigger();
    }

}
