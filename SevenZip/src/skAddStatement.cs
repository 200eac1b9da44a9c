/*
 * On each LaunchTrigger, spawns one effect at the primary target's step anchor, which Run looks
 * up. OnTrigger adds no effect of its own and only lets CurrentDt apply the skill's logic.
 */
using UnityEngine;


public class skAddStatement : sk
{
    public GameObject TxBody;
    Vector3 TxLaunchAnchor = Vector3.zero;

    public override void Run()
    {
        GetLaunchAnchor();
        CmdReady();
        Next();

    }

    private void GetLaunchAnchor()
    {
        TxLaunchAnchor = CurrentDt.PrimaryTarget.SHELL.CHARFRAME.StepAnchor.position;
    }

    void LaunchBody()
    {
        GameObject body = (GameObject)Instantiate(TxBody);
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
