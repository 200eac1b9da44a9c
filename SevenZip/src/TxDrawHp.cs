/*
 * Places ExplowCenter at the given point, then starts each track mover toward its own anchor.
 */
using UnityEngine;
public class TxDrawHp : MonoBehaviour {
	
	
	public Transform ExplowCenter;
	public TrackMovement[] MOVER;
	
	public void Launch(Vector3 To) {
		ExplowCenter.position = To;
		
		for (int I = 0; I < MOVER.Length; I++) {
			MOVER[I].Go(MOVER[I].Anchor);
		}
	}
	
}
