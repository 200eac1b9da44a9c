/*
 * Sends both moon movers to Center and queues OnHit with 0.1 to play the explosion. Update polls
 * EchoSystem, and key A calls Cut.
 */
using UnityEngine;

public class TxPsychicCut : MonoBehaviour {
	public TrackMovement MoonLeft;
	public TrackMovement MoonRight;
	public Transform     Center;
	public ParticleSystem Explow;
	
	public Echo EchoSystem = new Echo(Echo.THREAD.Single);

	void Start () {

	}
	
	void Update () {
		EchoSystem.Read();
		if (Input.GetKeyDown(KeyCode.A)) {
			Cut();
		}
	}

	public void Cut() {
		MoonLeft.Launch(Center.position);
		MoonRight.Launch(Center.position);
		
		EchoSystem.Add(OnHit, 0.1f);
	}
	
	void OnHit() {
		Explow.Play(true);
	}
}
