/*
 * Pray plays the "Pray" clip and the energy particles; Update polls EchoSystem each frame.
 */
using UnityEngine;
public class TxPray : MonoBehaviour {
	public ParticleSystem PrayEnergy  ;
	public Animation      Angle;
	public Transform      StartAnchor;
	
	public Echo EchoSystem = new Echo(Echo.THREAD.Single);
	
	void Update() {
		EchoSystem.Read();	
	}
	
	public void Pray() {
		AnglePray();
	}
	
	void AnglePray() {
		Angle.Play("Pray");
		PrayEnergy.Play(true);
	}
}
