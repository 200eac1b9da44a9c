/*
 * A linked-chain show across all secondary targets. Run records the caster's launch point and each
 * secondary target's body point, then starts the commands. LaunchTrigger draws the chain links.
 * OnTrigger puts a hit effect on every target, shakes the camera and then lets CurrentDt apply the
 * skill's logic.
 */
using System.Collections.Generic;
using UnityEngine;


public class sk100ThousandThunder : sk
{
    public GameObject TxBody;
    public GameObject TxHit;
    Vector3 TxBridgeAnchor = Vector3.zero;
    List<Vector3> TxLaunchAnchor = new List<Vector3>();

    public override void Run()
    {
        GetStartAnchor();
        GetLaunchAnchor();
        CmdReady();
        Next();

    }

    private void GetStartAnchor()
    {
        TxBridgeAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
    }

    private void GetLaunchAnchor()
    {
        TxLaunchAnchor.Clear();
        for (int i = 0; i < CurrentDt.SecondryTarget.Count; i++)
        {
            TxLaunchAnchor.Add(CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.BodyAnchor.position);
        }
    }

    void LaunchBody()
    {
        TxChain newTx = null;
        for (int i = 0; i < TxLaunchAnchor.Count; i++)
        {
            GameObject body = (GameObject)Instantiate(TxBody);
            body.SetActive(false);
            body.transform.position = TxBridgeAnchor;
            body.SetActive(true);
            newTx = body.GetComponent<TxChain>();           
            newTx.SetLinkPos(TxLaunchAnchor[i]);           
            // Each link starts where the last one ended: targets A, B and C give links from caster
            // to A, A to B and B to C. The bridge point is reset only in Run.
            TxBridgeAnchor = TxLaunchAnchor[i];
        }

    }
    void TxExplow()
    {
        for (int i = 0; i < TxLaunchAnchor.Count; i++)
        {
            GameObject body = (GameObject)Instantiate(TxHit);
            body.SetActive(false);
            body.transform.position = TxLaunchAnchor[i];
            body.SetActive(true);
        }
    }
    public override void LaunchTrigger()
    {
        LaunchBody();

    }

    public override void OnTrigger()
    {
        TxExplow();

        HxSingleMono<Camera3D>.Ins.Shock();

        CurrentDt.OnTrigger();
    }

}
