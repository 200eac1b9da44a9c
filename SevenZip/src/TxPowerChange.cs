/*
 * Puts Bad at the source and Good at the destination, then starts each mover toward its anchor.
 */
using UnityEngine;

public class TxPowerChange : MonoBehaviour {
	public Transform Good;
	public Transform Bad;
	public TrackMovement[] MOVER;
	
	public void Launch(Vector3 from, Vector3 to) {
		Bad.position = from;
		Good.position = to;
		
		for (int I = 0; I < MOVER.Length; I++) {
			MOVER[I].Go(MOVER[I].Anchor);
		}
	}
	
}
