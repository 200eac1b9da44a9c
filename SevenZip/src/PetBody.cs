/*
 * Manages a monster's visual body. The required MOTION plays clips, TweenPosition plays hit
 * reactions from xCurve presets, and RotateAngle spins the body when it flies away. LoadMod
 * parents a loaded model under this object at its origin. Check finds the Animation and the
 * skinned mesh and takes the mesh's root bone for effects to attach to.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(TweenPosition))]
[RequireComponent(typeof(MOTION))]
[RequireComponent(typeof(RotateAngle))]
public class PetBody : MonoBehaviour
{
    public MOTION ANIME;
    public xCurve[] Curves;
    public RotateAngle DieFly;
    public TweenPosition Mover;
    private SkinnedMeshRenderer SMR;
    
    public GameObject BodyMod;
    public bool HitFly;
    public Transform RootBone;
    public ParticleSystem[] Ps;
    public float ViewOffset=25;
    public float Size = 1;

    public SkinnedMeshRenderer smr
    {
        get { return SMR; }
    }
    void ComeOut()
    {
        GameObject ASI = Instantiate(HxSingleton<GemManager>.Ins.Load("MorphSmoke")) as GameObject;
        ASI.SetActive(false);
        ASI.transform.position = transform.position;
        ASI.SetActive(true);
    }
    public void Check()
    {
        CheckANIME();
        CheckSMR();
    }
    public void CheckBodyParticl()
    {
    }
    public void CheckModScale()
    {
        transform.localScale *= Size;
    }
    public void Show()
    {
        ComeOut();
        BodyMod.SetActive(true);
        CheckSMR();
    }
    public void Hide()
    {
        BodyMod.SetActive(false);
    }
    public void Die()
    {
        // A model without a Die clip falls back to the fly-off in HitAway.
        if (!ANIME.CheckStr("Die"))
        {
            HitAway();
        }
        else
        {
            ANIME.Play(1f,new string[] {"Die"});
        }
    }
    public void HitAway()
    {
        DieFly.enabled = true;
        // HitAway uses Curves index 2 and HitBack uses index 1, so the array needs at least three
        // entries.
        LoadCurve(Curves[2]);
        Mover.Play(true);
    }
    public void HitBack()
    {
        LoadCurve(Curves[1]);
        Mover.Play(true);  
    }
    private void LoadCurve(xCurve xcurve)
    {
        Mover.from = xcurve.From;
        Mover.to = xcurve.To;
        Mover.duration = xcurve.Duration;
        Mover.animationCurve = xcurve.CURVE;
        // Reset follows the changes to from, to, duration and curve, so the next Play starts the
        // new motion from its beginning.
        Mover.Reset();
    }
    public void LoadMod(string ModName)
    {
        GameObject part =HxSingleton<HxIO>.Ins.LoadPet(ModName);
        part.transform.parent = transform;
        part.transform.localPosition = Vector3.zero;
        part.transform.localRotation = Quaternion.identity;        
    }
    private void CheckANIME()
    {
        ANIME = gameObject.GetComponent<MOTION>();
        ANIME.myAnimation = gameObject.GetComponentInChildren<Animation>();
    }
    private void CheckSMR()
    {
        // BodyMod is set to this object itself, so Hide deactivates the whole body.
        BodyMod = gameObject;
        SMR = BodyMod.GetComponentInChildren<SkinnedMeshRenderer>();
        if (SMR!=null)
        {
            RootBone = SMR.rootBone;
        }
    }
}
