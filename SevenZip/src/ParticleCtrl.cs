/*
 * Collects every particle system on the object and its children in Start. If AutoDestruct is set,
 * it hands Delete and the SelfDelete value to an Echo queue that Update reads each frame. Delete
 * destroys the whole game object.
 */
using UnityEngine;

using System;

public class ParticleCtrl : MonoBehaviour
{
    public bool AutoDestruct = true;
    public float SelfDelete = 4.0f;
    public float TimeScale = 1.0f;
    public System.Boolean Set = false;

    // For Particle System
    ParticleSystem[] TotalPS = null;

    // For Audio Source
    AudioSource Source = null;
    
    private Echo EchoSystem = new Echo(Echo.THREAD.Single);

    void Awake() 
    {
    }

	// Use this for initialization
	public void Start ()
    {
        GetAllParticlSystem();
        if (AutoDestruct)
            EchoSystem.Add(new Echo.Msg(Delete), new float[] { SelfDelete });
	}

    void CheckAudioSrc()
    {
        Source = this.gameObject.GetComponentInChildren<AudioSource>();
    }

    public void GetMaterial()
    {
 
    }

    public void Play()
    {
        // TotalPS stays null until Start or GetAllParticlSystem has run, so those must come first.
        for (int i = 0; i < TotalPS.Length; i++)
            TotalPS[i].Play();
    }

    public void Update()
    {
        EchoSystem.Read();
    }

    // 모든 파티클을 찾아냄. 자식요소 포함
    public void GetAllParticlSystem()
    {
        // This overload skips inactive children.
        TotalPS = this.gameObject.GetComponentsInChildren<ParticleSystem>();
    }

    public void Delete()
    {
        Destroy(this.gameObject);
    }
}
