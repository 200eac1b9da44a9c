using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Releases one effect from the caster's launch point, turned the way the caster faces, just as
/// skBlackFog does. On OnTrigger it also spawns a hit effect at every secondary target's body
/// point, then lets CurrentDt apply the skill's logic.
/// </summary>
public class skBlowingSnow : sk
{
    public GameObject TxBody;
    public GameObject TxHit;
    Vector3 TxStartAnchor = Vector3.zero;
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
        TxStartAnchor = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;
    }

    private void GetLaunchAnchor()
    {
        TxLaunchAnchor.Clear();
        // The points are taken in Run, so hits appear where the targets stood when the skill
        // began, even if they move later.
        for (int i = 0; i < CurrentDt.SecondryTarget.Count; i++)
        {
            TxLaunchAnchor.Add(CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.BodyAnchor.position);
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
    void LaunchBody()
    {
        GameObject body = (GameObject)Instantiate(TxBody);
        body.SetActive(false);
        body.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;        
        // The rotation comes from the caster's body at launch time, not from Run.
        body.transform.rotation = CurrentDt.SKCaster.SHELL.transform.rotation;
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
