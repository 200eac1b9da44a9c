/*
 * Grabs a target and throws it. Launch roots the track mover at the caster, launches it at the
 * target and queues catch and throw callbacks on EchoSystem, which LateUpdate polls. The catch
 * parents the target to this object so it is carried along; the throw unparents it and sends it to
 * its GHOST.BOARD position.
 */
using UnityEngine;
public class TxEarthThrow : Tx {
	public TrackMovement Mover;

	Monster CatchTarget;

	Echo EchoSystem = new Echo(Echo.THREAD.Single);
	public float  CatchUp  = 1;
	public float  ThrowDown = 1;
	
	void LateUpdate() {
		EchoSystem.Read();
	}
	
	public void Launch(Monster caster, Monster target) {
		Mover.TRoot = caster.transform;
		CatchTarget = target;
		Mover.Launch(CatchTarget.transform.position);
		EchoSystem.Add(ChatchTarget, CatchUp);	
		EchoSystem.Add(ThrowTarget, ThrowDown);	
	}
	
	void ChatchTarget() {
		CatchTarget.transform.parent = this.transform;		
	}
	
	void ThrowTarget() {
		CatchTarget.transform.parent = null;	
		CatchTarget.ShellTo(CatchTarget.GHOST.BOARD.transform.position);	
	}
}
