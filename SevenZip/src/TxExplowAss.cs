/*
 * Parents a target under ICE and plays the Hiter tween; ExplowAssOver, queued with 0.5, unparents
 * the target again.
 */
using UnityEngine;
public class TxExplowAss : MonoBehaviour {
	public TweenPosition Hiter;
	public Transform ICE;
	Transform Target;
	
	Echo EchoSystem = new Echo(Echo.THREAD.Single);
	
	void Update() {
		EchoSystem.Read();
	}
	
	public void ExplowAss(Transform target) {
		Target = target;
				
		Target.parent = ICE;
		EchoSystem.Add(ExplowAssOver, 0.5f);
		Hiter.Play(true);
	}
	
	public void ExplowAssOver() {
		Target.parent = null;
	}
}
