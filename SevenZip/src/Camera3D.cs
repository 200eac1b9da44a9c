using UnityEngine;

/// <summary>
/// The battle camera. It looks from an offset at a focus point; each mode (intro, search, contact,
/// battle) has its own offset, reached over the given seconds. MoveTo carries the focus to a point
/// and calls back there; Shock shakes it a moment.
/// </summary>
public class Camera3D : HxSingleMono<Camera3D>
{
    public Camera MyCamera;
    /// <summary>
    /// When set the camera keeps turning to the focus.
    /// </summary>
    public bool UseFocuse = true;
    public Vector3 OpOffset = new Vector3(0, 30, -60);
    public Vector3 SearchOffset = new Vector3(0, 20, -45);
    public Vector3 ContactOffset = new Vector3(0, 15, -35);
    public Vector3 BattleOffset = new Vector3(0, 25, -40);
    public float MoveSpeed = 30f;
    public float ShockTime = 0.3f;
    public float ShockRange = 0.5f;

    private Vector3 Focus = Vector3.zero;
    private Vector3 FromOffset = Vector3.zero;
    private Vector3 ToOffset = Vector3.zero;
    private Vector3 Offset = Vector3.zero;
    private float BlendTime;
    private float Blend;
    private float Shocking;
    private Vector3 MoveTarget = Vector3.zero;
    private bool Moving;
    private Evn MoveOver = new Evn();

    public void Open()
    {
        MyCamera.enabled = true;
    }

    public void Close()
    {
        MyCamera.enabled = false;
    }

    public void LocatTo(Vector3 pos)
    {
        Focus = pos;
        Moving = false;
    }

    public void MoveTo(Vector3 pos, Evn.Call call)
    {
        MoveTarget = pos;
        Moving = true;
        MoveOver.TempLink(call);
    }

    public void OpMode(float time)
    {
        Mode(OpOffset, time);
    }

    public void SearchMode(float time)
    {
        Mode(SearchOffset, time);
    }

    public void ContactMode(float time)
    {
        Mode(ContactOffset, time);
    }

    public void BattleMode(float time)
    {
        Mode(BattleOffset, time);
    }

    public void Shock()
    {
        Shocking = ShockTime;
    }

    void Mode(Vector3 offset, float time)
    {
        FromOffset = Offset;
        ToOffset = offset;
        BlendTime = time;
        Blend = 0;
    }

    void LateUpdate()
    {
        if (Moving)
        {
            Focus = Vector3.MoveTowards(Focus, MoveTarget, MoveSpeed * Time.deltaTime);
            if (Focus == MoveTarget)
            {
                Moving = false;
                MoveOver.Go();
            }
        }
        Blend += Time.deltaTime;
        Offset = Vector3.Lerp(FromOffset, ToOffset, BlendTime > 0 ? Blend / BlendTime : 1f);
        Vector3 pos = Focus + Offset;
        if (Shocking > 0)
        {
            Shocking -= Time.deltaTime;
            pos += Random.insideUnitSphere * ShockRange;
        }
        transform.position = pos;
        if (UseFocuse && Offset != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(-Offset);
        }
    }
}
