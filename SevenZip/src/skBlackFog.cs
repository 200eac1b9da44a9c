using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// On each LaunchTrigger, releases one effect from the caster's launch point, turned the way the
/// caster's body faces. OnTrigger adds no hit effect and only lets CurrentDt apply the skill's
/// logic. Run also records each secondary target's body point in TxLaunchAnchor.
/// </summary>
public class skBlackFog : sk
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
        for (int i = 0; i < CurrentDt.SecondryTarget.Count; i++)
        {
            TxLaunchAnchor.Add(CurrentDt.SecondryTarget[i].SHELL.CHARFRAME.BodyAnchor.position);
        }

    }

    void TxExplow()
    {

    }
    void LaunchBody()
    {
        GameObject body = (GameObject)Instantiate(TxBody);
        body.SetActive(false);
        body.transform.position = CurrentDt.SKCaster.SHELL.CHARFRAME.LaunchAnchor.position;        
        // The effect takes the caster body's rotation at that moment, so it points the way the
        // caster faces at launch.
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
