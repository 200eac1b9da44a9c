/*
 * Plays a thrust at the primary target. Go records the target's body anchor position, turns the
 * monster toward the target's step anchor, plays the clip at speed 1 and queues two callbacks on
 * EchoSystem. OnTrigger shakes the camera and spawns the Explow prefab at the recorded position,
 * while ActionOver ends the step.
 */
using UnityEngine;
public class AxRapier : Ax {
	public GameObject Body;
	public GameObject Explow;
	public bool       Action = false;
	public int        TriggerCount = 1;
	public float      HitDelay = 0.5f;
	/// <summary>
	/// Unchanged when there is no target, so the explosion then spawns at zero or the previous hit
	/// point.
	/// </summary>
	public Vector3    TxLaunchPos = Vector3.zero;
	GameObject TxBody;
	GameObject TxBlow;
	
		public override void Go() {
			TxStart();
			Froward();	
			StartAction(1);
			LaunchTrigger();
		}
		
		public void Froward() {
			// Without a primary target the monster keeps its facing.
			if (null != MainFrame.LogicFrame.PrimaryTarget) {
				MainFrame.SHELL.transform.LookAt(MainFrame.LogicFrame.PrimaryTarget.CHARFRAME.StepAnchor, Vector3.up);
			}
		}
		
		void TxStart() {
			if (null != MainFrame.LogicFrame && null != MainFrame.LogicFrame.PrimaryTarget) {
				TxLaunchPos = MainFrame.LogicFrame.PrimaryTarget.CHARFRAME.BodyAnchor.position;
			}
		}
		
		public void LaunchTrigger() {
			EchoSystem.Add(OnTrigger, HitDelay);
			EchoSystem.Add(ActionOver, 0.5f);
		}
		
		public void TxExplow() {
			var teg = GameObject.Instantiate(Explow) as GameObject;
			// Disabled while moved so the copy is enabled already at TxLaunchPos.
			teg.SetActive(false);
			teg.transform.position = TxLaunchPos;
			teg.SetActive(true);
		}
		
		public void OnTrigger() {
			var Cam = HxSingleMono<Camera3D>.Ins;
			if (null != Cam) {
				Cam.Shock();
			}
			
			TxExplow();
			
			for(int I = 0; I < MainFrame.LogicFrame.FC.Count; I++ ) {
				var _Fc = MainFrame.LogicFrame.FC[I];
				for (int J = 0; J < _Fc.ExpectEffect.Count; J++ ) {
				}
			}
		}

}
