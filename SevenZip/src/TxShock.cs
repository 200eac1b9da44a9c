/*
 * Repeats a shock burst, in the editor too. Start collects the particle systems in this object and
 * its children. Each time Timer.Count(mTime) is true while Count is above zero, PS[0] plays with
 * children and Count drops; at zero the object is destroyed after 2 seconds, so Count 3 gives
 * three bursts.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TxShock : MonoBehaviour {

	public GameObject    TRoot;
	public ParticleSystem[] PS;
	public TrackMovement Mover;	
	public int  Count = 3;
	public float mTime = 1;


	public Ticker Timer = new Ticker();
	
	public void Start() {
		GetAllParticle();
	}
	
	public void Update() {
		if (Count > 0 && Timer.Count(mTime)) {
			Play();
			CheckLife();
		}
	}
	
	public void GetAllParticle() {
		PS = gameObject.GetComponentsInChildren<ParticleSystem>();
	}
	
	public void Play() {
		PS[0].Play(true);
	}
	
	public void DestroyTRoot() {
		TRoot.SetActive(false);
	}
	
	public void Launch(Vector3 Pos) {
		Mover.Launch(Pos);
	}
	
	public void CheckLife() {
		Count--;
		if (Count <= 0) {

			Destroy(this.gameObject, 2f);
		}
	}
	
	}
