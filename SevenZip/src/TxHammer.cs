/*
 * Queues OnHit once in Start; Update polls EchoSystem, and OnHit plays the explosion particles and
 * sound.
 */
using UnityEngine;

public class TxHammer : MonoBehaviour {
	public ParticleSystem Explow;
	public AudioSource Source;
	public Echo EchoSystem = new Echo(Echo.THREAD.Single);
	
	void Start () {
		EchoSystem.Add(OnHit, 0.5f);
	}
	
	void OnHit() {
		Explow.Play(true);
		Source.Play();
	}

	void Update () {
		EchoSystem.Read();
	}
}
