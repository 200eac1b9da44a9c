using UnityEngine;

public class pSmoothMove : MonoBehaviour {
	public Vector3 tar;
	void Update () {
		// vel is reset each frame, so the stop check only sees this frame's computed velocity.
		Vector3 vel = Vector3.zero;
		
		transform.position =  Vector3.SmoothDamp (transform.position, tar, ref vel, 0.05f);
		// Disables itself once the velocity reaches zero, which may take a while to
		// happen.
		if(vel == Vector3.zero)
			enabled = false;
	}
}
