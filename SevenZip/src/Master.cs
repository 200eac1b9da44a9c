/*
 * Drives a throw sequence. ThrowBall cross-fades into the "TouZhi" clip if the animation has it
 * and queues Msg_Throw with KeyValue on DelaySystem, which LateUpdate reads each frame. Msg_Throw
 * releases the hand's item and switches the show camera to shot 1, while ShowReady selects shot 0.
 */
using UnityEngine;

public class Master : MonoBehaviour
{
    public Animation MyAnimation;
    public SkinnedMeshRenderer smr;
    public Transform ThrowAnchor;
    public Hand MyHand;

    public Echo DelaySystem= new Echo(Echo.THREAD.Single);
    public float KeyValue = 2;

	void Start () 
	{
        smr = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
	}
	
	public void LoadBody () 
	{

	}
    public void LateUpdate()
    {
        DelaySystem.Read();
    }

    public void ThrowBall()
    {
        if (MyAnimation.GetClip("TouZhi")==null)
        {
            return;
        }        
        MyAnimation.CrossFade("TouZhi");
        DelaySystem.Add(Msg_Throw,new float[]{KeyValue });
    }
    void Msg_Throw()
    {
        MyHand.Throw();
        PullAwayCamera();
    }

    public void ShowReady()
    {
        PullDwonCamera();        
    }
    void PullDwonCamera()
    {
        HxSingleMono<CameraShow3D>.Ins.ReadShot(0);
    }
    void PullAwayCamera()
    {
        HxSingleMono<CameraShow3D>.Ins.ReadShot(1);
    }
}
