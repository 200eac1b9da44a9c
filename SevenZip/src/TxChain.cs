/*
 * Stretches a particle chain from this object to a target point each frame, in the editor too
 * because of ExecuteInEditMode. LinkTo sets the length scale to minus distance over start size,
 * then faces the target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TxChain : MonoBehaviour {
	//____________________________ Frame ____________________________
	
	public ParticleSystem   Emit          = null;
	public ParticleSystemRenderer Render  = null;
	public Transform        Linker        = null; 

	
	public void LinkTo() {
		Range3D = target - transform.position;
		Line    = Range3D.magnitude;
		// A distance of 10 with start size 2 gives -5.
		Render.lengthScale = Line / Emit.startSize * -1;	
		transform.LookAt(target);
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
			// Uses the linker's world position.
			SetLinkPos(Linker.position);
		}
		LinkTo();
	}
}
