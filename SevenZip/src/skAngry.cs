/*
 * On each LaunchTrigger, spawns one effect above the caster's head, at the HeadUp point read in
 * Run. OnTrigger only lets CurrentDt apply the skill's logic.
 */
using UnityEngine;


public class skAngry : sk
{
    public GameObject TxBody;
    public GameObject TxHit;
    Vector3 TxLaunchAnchor = Vector3.zero;

    public override void Run()
    {
        GetLaunchAnchor();
        CmdReady();
        Next();

    }

    private void GetLaunchAnchor()
    {
        TxLaunchAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.HeadUp.position;
    }

    void LaunchBody()
    {
        GameObject body = (GameObject)Instantiate(TxBody);
        // The object is switched off and on again after placing, so its enable-time code runs
        // again at the new position.
        body.SetActive(false);
        body.transform.position = TxLaunchAnchor;
        body.SetActive(true);
    }
    void TxExplow()
    {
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
