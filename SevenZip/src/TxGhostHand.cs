/*
 * Ghost hand effect run as three queued steps. Launch stores both points, then queues Appear,
 * Pinch and Explow on DelaySystem with 0, 0.4 and 0.6; Update polls it and lets key 6 launch from
 * here to target. FROM and TO are stored first because the callbacks read them later.
 */
using UnityEngine;
public class TxGhostHand : MonoBehaviour {
	
	public ParticleSystem[] HandWave;
	public Animation mAnime;
	public TweenMeshColor ColorTweener;
	public ParticleSystem GlassBreak ;
	public Transform target; 
	public AudioSource Source;
	
	public Echo DelaySystem = new Echo(Echo.THREAD.Single);
	
	public void Update() {
		if (Input.GetKeyDown(KeyCode.Alpha6)) {
			Launch(this.transform.position, target.position);
		}
		DelaySystem.Read();
	}
	
	Vector3 FROM;
	Vector3 TO;
	public void Launch(Vector3 from, Vector3 to) {
		FROM = from;
		TO   = to;
		DelaySystem.Add(Appear, 0);
		DelaySystem.Add(Pinch, 0.4f);
		DelaySystem.Add(Explow, 0.6f);
	}
	
	public void Appear() {
		this.transform.position = FROM;
		Flash();
	}
	
	void Flash() {
		Show();
		ColorTweener.Reset();
		ColorTweener.Play(true);
	}
	
	void Pinch() {
		this.transform.position = TO;
		Flash();
		// Speed is set back to 1 so the clip plays forward at normal speed.
		mAnime["Pinch"].speed = 1;
		mAnime.Play("Pinch");
	}
	
	void Explow() {
		GlassBreak.Play(true);
		Source.Play();
	}
	
	public void Show() {
		for (int I = 0; I < HandWave.Length; I++) {
			HandWave[I].Play();
		}
	}

}
