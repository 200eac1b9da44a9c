/*
 * Shows one infected-monster entry in a list and keeps its flee countdown running. InitData and
 * RefreshInfectData apply the same state rules. A dead monster the player attacked shows the win
 * panel with an open or closed reward box. A monster killed by others shows a death label, a fled
 * one shows a flee label, and a live one shows a countdown to its flee time. InitData works from a
 * passed record, while RefreshInfectData looks the record up by messageId. While isReciprocal is
 * set, Update redraws the countdown about once a second. Clicks open the attack UI only for a live
 * monster that has not fled, and claim only when the box is open.
 */
using System;
using UnityEngine;

public class GameUI_Ctrl_GodMonster : MonoBehaviour
{
	public UITexture tx_MonsterIcon;

	public UITexture tx_MonsterQ;

	public UILabel label_MonsterLevel;

	public UILabel label_LeftHp;

	public UILabel label_LeftTime;

	public UILabel label_PlayerName;

	public UILabel label_MonsterName;

	public UISprite sprite_MonsterQ;

	public GameObject win;

	public GameObject dropRoot;

	public TweenRotation TR_Award;

	public GameObject font_MonsterFlee;

	public GameObject font_MonsterDie;

	public GameObject leftTimeRoot;

	public UISprite sprite_Box;

	/// <summary>
	/// Position passed to GetHitAward when the reward is claimed.
	/// </summary>
	public int index;

	/// <summary>
	/// Key for re-reading the monster record. Only InitData sets it, so RefreshInfectData and both
	/// click handlers need InitData to have run first.
	/// </summary>
	private string messageId;

	/// <summary>
	/// Gates Update's countdown. It is true only while the monster is alive, has not fled, and time
	/// remains.
	/// </summary>
	private bool isReciprocal;

	/// <summary>
	/// Flee time the countdown runs toward, measured against GameActivities nowTime.
	/// </summary>
	private DateTime overTime;

	private TimeSpan tempTimeSpan;

	/// <summary>
	/// Seconds between countdown redraws.
	/// </summary>
	private float refreshTimeDis = 1f;

	/// <summary>
	/// Frame-time accumulator compared against refreshTimeDis.
	/// </summary>
	private float currentTime;

	/// <summary>
	/// True only when the last init or refresh showed an unclaimed box for a dead monster the
	/// player attacked.
	/// </summary>
	private bool canGetAward;

	/// <summary>
	/// Copied from the record's GetCompareName on each InitData.
	/// </summary>
	public string tempName;

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	private void OnDestroy()
	{
		this.tx_MonsterIcon = null;
		this.tx_MonsterQ = null;
		this.sprite_MonsterQ = null;
		this.win = null;
		this.dropRoot = null;
		this.TR_Award = null;
		this.font_MonsterFlee = null;
		this.font_MonsterDie = null;
		this.sprite_Box = null;
	}

	/// <summary>
	/// Inits the data.
	/// </summary>
	/// <param name="ctrl">Ctrl.</param>
	public void InitData(GameInfectMonsterCtrl ctrl)
	{
		this.messageId = ctrl.messageId;
		ClientMonsterCtrl clientMonsterCtrl = ClientMonsterData.Instance.GetClientMonsterCtrl(ctrl.monsterId);
		this.tx_MonsterIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(clientMonsterCtrl.icon);
		// Quality picks both a texture and a sprite name; quality 3 loads Q_Lv3 and sets sprite
		// Q_3.
		this.tx_MonsterQ.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon("Q_Lv" + ctrl.quality.ToString());
		this.sprite_MonsterQ.spriteName = "Q_" + ctrl.quality.ToString();
		this.label_MonsterLevel.text = "Lv." + ctrl.GetClientInfectMonsterData().level.ToString();
		this.label_LeftHp.text = ctrl.monsterLeftHp.ToString();
		this.label_PlayerName.text = ctrl.triggerPlayerName;
		this.label_MonsterName.text = clientMonsterCtrl.name;
		this.tempName = ctrl.GetCompareName;
		// Every state object is hidden first, so only the branch below turns its own parts on.
		this.win.SetActive(false);
		this.font_MonsterDie.SetActive(false);
		this.font_MonsterFlee.SetActive(false);
		this.leftTimeRoot.SetActive(false);
		this.dropRoot.SetActive(false);
		string stateCode = string.Empty;
		// The stateCode built in this method is never read.
		if (ctrl.isDie)
		{
			stateCode = "20";
			if (ctrl.SelfAttack)
			{
				this.win.SetActive(true);
				this.dropRoot.SetActive(true);
				// Already claimed: stop the box tween, show the closed box and block
				// ClickGetAward.
				if (ctrl.isGetReward)
				{
					if (this.TR_Award.enabled)
					{
						this.TR_Award.enabled = false;
					}
					this.sprite_Box.spriteName = "box_c";
					this.sprite_Box.MakePixelPerfect();
					this.canGetAward = false;
				}
				else
				{
					// Not yet claimed: play the box tween, show the open box and allow the claim.
					stateCode = "00";
					this.TR_Award.Play(true);
					this.sprite_Box.spriteName = "box_o";
					this.sprite_Box.MakePixelPerfect();
					this.canGetAward = true;
				}
			}
			else
			{
				this.font_MonsterDie.SetActive(true);
			}
		}
		else
		{
			stateCode = "1";
			if (ctrl.monsterFlee)
			{
				stateCode += "3";
				this.font_MonsterFlee.SetActive(true);
			}
			else
			{
				stateCode += "0";
				this.overTime = ctrl.fleeTime;
				this.isReciprocal = true;
				this.leftTimeRoot.SetActive(true);
				// The label is written only when time remains. The format drops whole days, so 1
				// day 2 h 5 m 9 s shows as 02:05:09.
				this.tempTimeSpan = this.overTime.Subtract(GameActivities.Instance.nowTime);
				if (this.tempTimeSpan.TotalSeconds > 0.0)
				{
					this.label_LeftTime.text = string.Format(ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20550), string.Format("{0:00}:{1:00}:{2:00}", this.tempTimeSpan.Hours, this.tempTimeSpan.Minutes, this.tempTimeSpan.Seconds));
				}
			}
		}
	}

	/// <summary>
	/// Refreshs the infect data.
	/// </summary>
	public void RefreshInfectData()
	{
		// Cleared first so that a monster which has died or fled stops ticking; only the alive
		// branch sets it again.
		this.isReciprocal = false;
		GameInfectMonsterCtrl gameInfectMonsterData = GameInfect.Instance.GetGameInfectMonsterData(this.messageId);
		this.label_LeftHp.text = gameInfectMonsterData.monsterLeftHp.ToString();
		this.win.SetActive(false);
		this.font_MonsterDie.SetActive(false);
		this.font_MonsterFlee.SetActive(false);
		this.leftTimeRoot.SetActive(false);
		this.dropRoot.SetActive(false);
		string stateCode = string.Empty;
		if (gameInfectMonsterData.isDie)
		{
			stateCode = "20";
			if (gameInfectMonsterData.SelfAttack)
			{
				this.win.SetActive(true);
				this.dropRoot.SetActive(true);
				if (gameInfectMonsterData.isGetReward)
				{
					if (this.TR_Award.enabled)
					{
						this.TR_Award.enabled = false;
					}
					this.sprite_Box.spriteName = "box_c";
					this.sprite_Box.MakePixelPerfect();
					this.canGetAward = false;
				}
				else
				{
					stateCode = "00";
					this.TR_Award.Play(true);
					this.sprite_Box.spriteName = "box_o";
					this.sprite_Box.MakePixelPerfect();
					this.canGetAward = true;
				}
			}
			else
			{
				this.font_MonsterDie.SetActive(true);
			}
		}
		else
		{
			stateCode = "1";
			if (gameInfectMonsterData.monsterFlee)
			{
				stateCode += "3";
				this.font_MonsterFlee.SetActive(true);
			}
			else
			{
				stateCode += "0";
				this.overTime = gameInfectMonsterData.fleeTime;
				this.isReciprocal = true;
				this.leftTimeRoot.SetActive(true);
				this.tempTimeSpan = this.overTime.Subtract(GameActivities.Instance.nowTime);
				if (this.tempTimeSpan.TotalSeconds > 0.0)
				{
					this.label_LeftTime.text = string.Format(ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20550), string.Format("{0:00}:{1:00}:{2:00}", this.tempTimeSpan.Hours, this.tempTimeSpan.Minutes, this.tempTimeSpan.Seconds));
				}
			}
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		if (this.isReciprocal)
		{
			this.UpdateLeftTime();
		}
	}

	/// <summary>
	/// Updates the left time.
	/// </summary>
	private void UpdateLeftTime()
	{
		// Acts only once a full second of frame time has built up; at 60 fps that is about 60
		// frames between redraws.
		this.currentTime += Time.deltaTime;
		if (this.currentTime >= this.refreshTimeDis)
		{
			this.currentTime = 0f;
			this.tempTimeSpan = this.overTime.Subtract(GameActivities.Instance.nowTime);
			if (this.tempTimeSpan.TotalSeconds > 0.0)
			{
				this.label_LeftTime.text = string.Format(ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20550), string.Format("{0:00}:{1:00}:{2:00}", this.tempTimeSpan.Hours, this.tempTimeSpan.Minutes, this.tempTimeSpan.Seconds));
			}
			else
			{
				// Countdown reached zero: stop ticking and show the flee label without waiting for
				// the record to mark the monster as fled.
				this.isReciprocal = false;
				this.currentTime = 0f;
				this.leftTimeRoot.SetActive(false);
				this.font_MonsterFlee.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Clicks the open monster attack U.
	/// </summary>
	/// <param name="ob">Ob.</param>
	public void ClickOpenMonsterAttackUI(GameObject ob)
	{
		GameInfectMonsterCtrl gameInfectMonsterData = GameInfect.Instance.GetGameInfectMonsterData(this.messageId);
		// Checks the fresh record, not the shown state, before opening the attack UI.
		if (gameInfectMonsterData.isDie || gameInfectMonsterData.monsterFlee)
		{
			return;
		}
		GameUI_God.Ins.OpenAttackMonsterUI(this.messageId);
	}

	/// <summary>
	/// Clicks the get award.
	/// </summary>
	public void ClickGetAward()
	{
		if (this.canGetAward)
		{
			GameUI_GameGodMonsterList.Ins.GetHitAward(this.messageId, this.index);
		}
	}
}
