/*
 * Base MonoBehaviour for one step in a monster's action sequence. A subclass overrides Go to start
 * its step and often calls StartAction to play a clip on MainFrame's body. It then calls
 * ActionOver, which reads Call to fire AxNext, fire AxOver or do nothing. The base LateUpdate
 * polls EchoSystem so callbacks that subclasses queue on it can run. SHELL and MainFrame are plain
 * setters and need assigning before Go.
 */
using System;
using UnityEngine;

public class Ax : MonoBehaviour {
	
	public string      Name         = string.Empty;
	public string      Description  = string.Empty;
	
	public enum CallMode
	{
		NONE,
		WAIT,
		NEXT,
		FINAL,
	}	
	public CallMode    Call = CallMode.NEXT;
	

	public enum CLIPNAME
	{
		None,
		Idle,
		Run,
		Attack,
		Hurt,
		Skill,
		Show,
	}
	public CLIPNAME    ClipName = CLIPNAME.Idle;
	public Echo        EchoSystem = new Echo(Echo.THREAD.Single);

    private float mDelay = 0.2f;
	
    public Evn         AxOver  = new Evn();
    public Evn         AxNext  = new Evn();
    public Evn         AxReset = new Evn();

    private Monster  MonBody;
    private AxFrame AxBody;
    
    public Monster SHELL {
		get
		{
			return MonBody;
		}
		set
		{
			MonBody = value;
		}
	}
	public AxFrame MainFrame {
		get {
			return AxBody;
		}
		set
		{
			AxBody = value;
		}
	}

	
	
	public float Rate {
		get {
			return mDelay;
		}
	}
	
	
	void Start() {
		gameObject.AddComponent<AudioSource>();
	}
	
		public virtual void Ready() {
		
		}
		
		public virtual void Go() {
			
		}
		
		public virtual void StartAction(float Speed) {
			// None skips the clip; any other value plays the clip named after the enum, so Attack
			// plays "Attack" at Speed.
			if (CLIPNAME.None != ClipName) {
				MainFrame.SHELL.BODY.ANIME.Action(Speed, ClipName.ToString());	
			}
		}
		
		public virtual void ActionOver() {
			switch (Call) {
				case CallMode.NONE:
				break;
				
				case CallMode.WAIT:
				break;
				
				case CallMode.NEXT:
				AxNext.Go();
				break;
				
				case CallMode.FINAL:
				AxOver.Go();
				break;
			}
		}
		
		public virtual void Next() {
			AxNext.Go();
		}
		
		public virtual void Break() {
			AxOver.Go();
		}

		
		public void LateUpdate() {	
			EchoSystem.Read();			
		}
		
		public void CameraShock() {
			if (null != HxSingleMono<Camera3D>.Ins) {
				HxSingleMono<Camera3D>.Ins.Shock();

				if (null != HxSingleMono<SkillArena>.Ins) {
					HxSingleMono<SkillArena>.Ins.ShakeCamera();
				}
			}
		}
		
		public virtual void Onset() {
		}
}
