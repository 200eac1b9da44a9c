/*
 * A close-range attack step. Go records where the primary target's body anchor is and turns the
 * monster to face the target's step anchor. It then calls StartAction(1f) and queues OnTrigger
 * with HitDelay and ActionOver with 0.5f on EchoSystem. When OnTrigger runs, it shakes the 3D
 * camera if one exists, spawns Explow at the recorded position and walks the logic frame's FC
 * list.
 */
using UnityEngine;

public class AxCloseAttack : Ax
{
    public GameObject Explow;
    private GameObject TxBody;
    private GameObject TxBlow;
    public float HitDelay=0.5f;
    public Vector3 TxLaunchPos = Vector3.zero;
    public override void Go()
    {
        // TxStart runs first, so the blast lands where the target stood when the attack began, not
        // where it stands at trigger time; with no target, TxLaunchPos keeps its previous or zero
        // value.
        TxStart();
        Froward();
        StartAction(1f);
        LaunchTrigger();
    }

    public void Froward()
    {        
        // Without a primary target the monster keeps its facing.
        if (MainFrame.LogicFrame.PrimaryTarget != null)
        {
            MainFrame.SHELL.transform.LookAt(MainFrame.LogicFrame.PrimaryTarget.CHARFRAME.StepAnchor, Vector3.up);
        }
    }
    void TxStart()
    {
        if (MainFrame.LogicFrame!=null && MainFrame.LogicFrame.PrimaryTarget != null)
        {
            TxLaunchPos = MainFrame.LogicFrame.PrimaryTarget.CHARFRAME.BodyAnchor.position;
        }
    }
    public void LaunchTrigger()
    {
        EchoSystem.Add(OnTrigger, new float[] { HitDelay});
        EchoSystem.Add(ActionOver, new float[] { 0.5f});
    }
    public void TxExplow()
    {
        GameObject Eff= Instantiate(Explow) as GameObject;
        Eff.SetActive(false);
        Eff.transform.position = TxLaunchPos;
        Eff.SetActive(true);
    }
    public void OnTrigger()
    {
        if (HxSingleMono<Camera3D>.Ins!=null)
        {
            HxSingleMono<Camera3D>.Ins.Shock();
        }
        TxExplow();
        for (int i = 0; i < MainFrame.LogicFrame.FC.Count; i++)
        {
            Fc fc = MainFrame.LogicFrame.FC[i];
            for (int b = 0; b < fc.ExpectEffect.Count; b++)
            {
            }
    }
	}
}
