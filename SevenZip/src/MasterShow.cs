/*
 * Runs the master-avatar intro, which ends at once as things stand. ShowReady and Skip both lead
 * to ShowBattleField, which hides the glass and TRoot and then fires OverCall so that a waiting
 * guide can continue. EchoSystem and LogSystem are timed queues that LateUpdate drains every
 * frame, and pressing T ends the intro the same way.
 */
using System.Collections;using System.Collections.Generic;using UnityEngine;

public class MasterShow : HxSingleMono<MasterShow>{
	public GameObject TRoot, Log;
	public Master MASTER;
	public GameObject[] AVATAR;
	public Evn OverCall=new Evn();
	public Echo EchoSystem=new Echo(Echo.THREAD.Single);
	public Echo LogSystem=new Echo(Echo.THREAD.Single);

	public void Start() {
		this.EchoSystem.Clear();
		this.LogSystem.Clear();
	}
	public void Skip() {
		this.EchoSystem.Clear();
		ShowBattleField();
	}
	public void ShowMaster() {
		// The log object is shown at 0.5 and hidden at 1, both measured on LogSystem's clock.
		LogSystem.Add(new Echo.Msg(ShowLog),0.5f);
		LogSystem.Add(new Echo.Msg(HideLog),1);
		int avatarCode=GamePlayer.Instance.data.avatar;
		
		string avatarKey="Master_"+avatarCode;
		// The key is "Master_" followed by the player's avatar code, so a code of 4 loads
		// "Master_4". The loaded object is then placed at TRoot's local origin.
		GameObject go=HxSingleton<HxIO>.Ins.LoadMaster(avatarKey);
		go.transform.parent=this.TRoot.transform;
		go.transform.localPosition=Vector3.zero;
		go.transform.localRotation=Quaternion.identity;
		this.MASTER = go.GetComponent<Master>();
	}
	public void LateUpdate() {
		this.EchoSystem.Read();
		this.LogSystem.Read();
		Progress();
	}
	void ShowLog() {
		if(this.Log != null) this.Log.SetActive(true);
	}
	void HideLog() {
		if(this.Log != null) this.Log.SetActive(false);
	}
	void Progress() {
		//強制略過
		if(Input.GetKeyDown(KeyCode.T)) {
			this.ShowReady();
		}
		//倒數
		this.EchoSystem.Read();
	}
	public void ShowReady() {
		Skip();
	}
	public void MasterShowOver() {
		HxSingleMono<UICurtain>.Ins.ShowGlass();
		EchoSystem.Add(new Echo.Msg(ShowBattleField),0.1f);
	}
	void ShowBattleField() {//秀出戰鬥場地
		HxSingleMono<UICurtain>.Ins.HideGlass();
		Hide();
		this.OverCall.Go();
	}
	public void Show() {
		TRoot.SetActive(true);
	}
	public void Hide() {
		TRoot.SetActive(false);
	}
}
