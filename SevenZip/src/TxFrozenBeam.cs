/*
 * Two-layer frozen beam kept in sync every frame, in the editor too. Update copies Linker's
 * position into target when set, LinkTo gives the beam and ice wind renderers the same length
 * scale and aims TRoot, and BeamHit moves Hit onto the target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TxFrozenBeam : MonoBehaviour {

	//____________________________ Frame ____________________________

	public Transform        TRoot         = null;

	public ParticleSystem   Emit          = null;
	public ParticleSystemRenderer Beam    = null;
	public ParticleSystemRenderer ICEWind = null;
	public Transform        Linker        = null; 
	public Transform        Hit           = null;

	public void LinkTo() {
		if (null == TRoot) {
			TRoot = transform;
		}
		
		Range3D  = target - TRoot.position;
		Line     = Range3D.magnitude;

		// A distance of 12 with start size 3 gives -4 for both renderers.
		float len = Line / Emit.startSize * -1;
		
		Beam.lengthScale    = len;	
		ICEWind.lengthScale = len;	
		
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
	float   Line;
	float   lengthScale = 1;
	Vector3 target = Vector3.zero;
		
	// Update is called once per frame
	void Update () {
		if (null != Linker) {
			// World position is used here as the target.
			SetLinkPos(Linker.position);
		}
		LinkTo();
		BeamHit();
	}
}
