/*
 * Stretches a particle beam from TRoot to a target point every frame. Update copies Linker's
 * position into target when Linker is set, LinkTo scales and aims the beam, and BeamHit moves the
 * Hit marker onto the target. Without Linker, target stays at the last SetLinkPos value, zero at
 * first.
 */
using UnityEngine;

public class TxBeam : MonoBehaviour {

	//____________________________ Frame ____________________________

	public Transform        TRoot         = null;

	public ParticleSystem   Emit          = null;
	public ParticleSystemRenderer Render  = null;
	public Transform        Linker        = null; 
	public Transform        Hit           = null;
	
	public void LinkTo() {
		if (null == TRoot) {
			TRoot = transform;
		}
		
		Range3D = target - TRoot.position;
		Line    = Range3D.magnitude;
		// A distance of 10 with start size 2 gives a length scale of -5.
		Render.lengthScale = Line / Emit.startSize * -1;	
		TRoot.LookAt(target);
	}
	
	public void BeamHit() {
		if (null != Hit) {
			Hit.position = target;
		}
	}
	
	//_______________

	
	public void SetLinkPos(Vector3 Pos) {
		target = Pos;
	}
	
	public void Go() {
		Emit.Play();
	}
	
	void Start () {
	
	}
	
	Vector3 Range3D;
	float Line;
		
	float lengthScale = 1;
	Vector3 target = Vector3.zero;
	void Update () {
		if (null != Linker) {
			SetLinkPos(Linker.position);
		}
		LinkTo();
		BeamHit();
	}
}
