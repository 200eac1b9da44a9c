/*
 * Stages a boss introduction. Open stores the monster and queues five steps on EchoSystem, which
 * Update reads every frame. The steps show a black curtain, enable the camera and play the intro,
 * start the alert, and show a white curtain. The last step, Close, undoes that setup.
 */
using UnityEngine;

public class BossShow : HxSingleMono<BossShow>
{
		public Camera MyCamera;
		public Animation MyAnimation;
		private Ghost CurrentMon;

		public Echo EchoSystem = new Echo(Echo.THREAD.Single);
	
		void Start()
		{

		}
	
		// Update is called once per frame
		public void Update()
		{
				EchoSystem.Read();
		}
	
		public void Open(Ghost mon)
		{
				CurrentMon = mon;
				// new float[1] holds 0f, so this step's value is zero. The five values are 0, 0.5,
				// 2, 2 and 0.5, which sum to 5.
				EchoSystem.Add(new Echo.Msg(CurtainOpen), new float[1]);
				EchoSystem.Add(new Echo.Msg(BossShowReady), new float[1] { 0.5f });
				EchoSystem.Add(new Echo.Msg(Alert), new float[1] { 2f });
				EchoSystem.Add(new Echo.Msg(BossShowOver), new float[1] { 2f });
				EchoSystem.Add(new Echo.Msg(Close), new float[1] { 0.5f });
		}
	
		void CurtainOpen()
		{
				HxSingleMono<UICurtain>.Ins.Open(UICurtain.Type.Black);
		}
	
		void BossShowReady()
		{
				MyCamera.enabled = true;
				HxSingleMono<UIProjecter>.Ins.BossMode();
				CurrentMon.SHELL.transform.position = transform.position;
				MyAnimation.Play();
				HxSingleMono<BossComming>.Ins.InitBossInfo(CurrentMon);
				HxSingleMono<BossComming>.Ins.Open();
		}
	
		void Alert()
		{
				HxSingleMono<BossComming>.Ins.StartAlert();
		}
	
		void BossShowOver()
		{
				HxSingleMono<UICurtain>.Ins.Open(UICurtain.Type.White);
		}
	
	
		public void Close()
		{
				MyCamera.enabled = false;
				HxSingleMono<BossComming>.Ins.Close();
				// Puts the shell back on its board after BossShowReady moved it here. CurrentMon
				// must still hold the monster given to Open.
				CurrentMon.SHELL.transform.position = CurrentMon.BOARD.transform.position;
				HxSingleMono<UIProjecter>.Ins.BattleMode();
		}
}
