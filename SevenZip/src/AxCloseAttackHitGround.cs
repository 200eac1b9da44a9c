/*
 * A ground-hit variant of the close attack. Go records the primary target's step anchor position,
 * faces the target and queues OnTrigger with HitDelay and ActionOver with 0.5f. OnTrigger shakes
 * the camera if one exists, spawns Explow at the recorded point and walks the logic frame's FC
 * list.
 */
using UnityEngine;

public class AxCloseAttackHitGround : Ax
{
    public GameObject Explow;
    private GameObject TxBody;
    private GameObject TxBlow;
    public float HitDelay=0.5f;
    public Vector3 TxLaunchPos = Vector3.zero;
    public override void Go()
    {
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
            // The step anchor is used here rather than the body anchor, so the blast appears at
            // the target's stepping point.
            TxLaunchPos = MainFrame.LogicFrame.PrimaryTarget.CHARFRAME.StepAnchor.position;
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
        // The clone is turned off, moved and turned on again, so its OnEnable runs again with the
        // object already at TxLaunchPos rather than at the prefab's position.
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
