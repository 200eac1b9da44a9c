/*
 * Runs the opening and closing animation of the main-menu icons. Awake filters ctrls into
 * tempCtrls, and Init then sets up each icon's tweens and delays. Open starts staggered rotations
 * and schedules AlphaPlay to fade every icon in, while Close reverses the visibility of the
 * related objects and stops the animations. The twoDay and eight icons are handled alongside the
 * list only while their GameEight checks return true.
 */
using UnityEngine;
using System.Collections.Generic;
public class GameUI_Ctrl_MainMenuIconManager : MonoBehaviour 
{
	public GameUI_Ctrl_MainMenuIconAppear[] ctrls;
	public GameObject hide;
	public float appearTimeDelay;
	public float appearTimeDuration;
	public float alphaAppearTimeDelay;
	public float alphaAppearTimeDuration;
	public GameUI_Ctrl_MainMenuIconAppear twoDay;
	public GameUI_Ctrl_MainMenuIconAppear eight;
	public GameObject[] aboutObjs;
	public GameObject appearObj;
	public GameObject hideObj;
	public bool needLock;

	private List<GameUI_Ctrl_MainMenuIconAppear> tempCtrls;
    void Awake()
    {
		// The filtering must run first because Init iterates tempCtrls.
		InitForTiShen();
		Init();
	}
	private void InitForTiShen()
	{
		tempCtrls = new List<GameUI_Ctrl_MainMenuIconAppear>();
		// Icons without a GameUI_Ctrl_ButtonUIType are dropped. Doc and setting buttons are always
		// excluded, and the CDK button is kept only when KeyLock is true.
		for (int i = 0; i < ctrls.Length; i++)
		{
			GameUI_Ctrl_ButtonUIType curType = ctrls[i].GetComponent<GameUI_Ctrl_ButtonUIType>();
			if (curType != null)
			{
				if (curType.uiType == GameUIType.Game_Other_Doc || curType.uiType == GameUIType.Game_Other_Setting)
				{
					continue;
				}
				else if (curType.uiType == GameUIType.Game_Award_CDK && !InitData.Instance.KeyLock)
				{
					continue;
				}
				tempCtrls.Add(ctrls[i]);
			}
		}
	}
	/// <summary>
	/// 打开主菜单动画
	/// </summary>
	public void Open()
	{
		// Open shows appearObj and hide and hides hideObj and aboutObjs; Close does the reverse.
		if (appearObj!=null)
		{
			appearObj.SetActive(true);
		}

		if (hideObj != null)
		{
			hideObj.SetActive(false);
		}

		if (aboutObjs != null)
		{
			for (int i = 0; i < aboutObjs.Length; i++)
			{
				aboutObjs[i].gameObject.SetActive(false);
			}
		}
		if(hide!=null)
		{
			hide.SetActive(true);
		}
			
		
		for (int i = 0; i < tempCtrls.Count; i++)
		{
			tempCtrls[i].AnimationPlay();
		}
		// Rechecked on every call, so whether the extra icons animate depends on the GameEight
		// state at that moment.
		if(BeTwoDayAppear)
		{
			twoDay.AnimationPlay();
		}
		if(BeEightAppear)
		{
			eight.AnimationPlay();
		}
		// The fade starts alphaAppearTimeDelay after Open, independent of each icon's own rotation
		// delay.
		Invoke("AlphaPlay", alphaAppearTimeDelay);
		
	}
	public void AlphaPlay()
	{
		for (int i = 0; i < tempCtrls.Count; i++)
		{
			tempCtrls[i].IconAppear();
		}
		if (BeTwoDayAppear)
		{
			twoDay.IconAppear();
		}
		if (BeEightAppear)
		{
			eight.IconAppear();
		}
	}
	/// <summary>
	/// 关闭主菜单动画
	/// </summary>
    public void Close()
    {
		if (appearObj != null)
		{
			appearObj.SetActive(false);
		}

		if (hideObj != null)
		{
			hideObj.SetActive(true);
		}
		if (aboutObjs != null)
		{
			for (int i = 0; i < aboutObjs.Length; i++)
			{
				aboutObjs[i].gameObject.SetActive(true);
			}
		}
		if (hide != null)
		{
			hide.SetActive(false);
		}
		for (int i = 0; i < tempCtrls.Count; i++)
		{
			tempCtrls[i].Close();
		}
		if (BeTwoDayAppear)
		{
			twoDay.Close();
		}
		if (BeEightAppear)
		{
			eight.Close();
		}
		// Cancels a pending AlphaPlay so icons do not fade in after closing.
		base.CancelInvoke();
    }
	/// <summary>
	/// 初始化
	/// 只需要初始化渐变控制器
	/// 和角度偏移
	/// </summary>
	public void Init()
	{
		for (int i = 0; i < tempCtrls.Count; i++)
		{
			tempCtrls[i].alphaEff.enabled = false;
			tempCtrls[i].rotateEff.enabled = false;
			tempCtrls[i].gameObject.SetActive(false);
			// Up starts rotated -90 about X and Left starts -90 about Y. Other directions keep the
			// tween's existing from value; every icon rotates to zero.
			switch (tempCtrls[i].dir)
			{
				case IconAppearDir.Up:
					tempCtrls[i].rotateEff.from = new Vector3(-90, 0, 0);
					break;
				case IconAppearDir.Left:
					tempCtrls[i].rotateEff.from = new Vector3(0, -90, 0);
					break;
				default:
					break;
			}
			tempCtrls[i].rotateEff.to = Vector3.zero;

			tempCtrls[i].alphaEff.duration = alphaAppearTimeDuration;
            tempCtrls[i].rotateEff.duration = appearTimeDuration;

			// Staggers the icons: with appearTimeDelay 0.1, the icon with index 3 starts rotating
			// 0.3 s after Open.
			tempCtrls[i].rotateDelayTime = tempCtrls[i].index * appearTimeDelay;
		}

		// When the extra icon is not due to show, it is kept hidden.
		if (BeTwoDayAppear)
		{
			InitTwoDay();
		}
		else if(twoDay != null)
		{
			twoDay.gameObject.SetActive(false);
		}
		if(BeEightAppear)
		{
			InitEight();
		}
		else if(eight != null)
		{
			eight.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Applies the same setup as the per-icon loop in Init to the single twoDay icon.
	/// </summary>
	private void InitTwoDay()
	{
		twoDay.alphaEff.enabled = false;
		twoDay.rotateEff.enabled = false;
		twoDay.gameObject.SetActive(false);
		switch (twoDay.dir)
		{
			case IconAppearDir.Up:
				twoDay.rotateEff.from = new Vector3(-90, 0, 0);
				break;
			case IconAppearDir.Left:
				twoDay.rotateEff.from = new Vector3(0, -90, 0);
				break;
			default:
				break;
		}
		twoDay.rotateEff.to = Vector3.zero;

		twoDay.alphaEff.duration = alphaAppearTimeDuration;
		twoDay.rotateEff.duration = appearTimeDuration;

		twoDay.rotateDelayTime = twoDay.index * appearTimeDelay;
	}
	private void InitEight()
	{
		eight.alphaEff.enabled = false;
		eight.rotateEff.enabled = false;
		eight.gameObject.SetActive(false);
		switch (eight.dir)
		{
			case IconAppearDir.Up:
				eight.rotateEff.from = new Vector3(-90, 0, 0);
				break;
			case IconAppearDir.Left:
				eight.rotateEff.from = new Vector3(0, -90, 0);
				break;
			default:
				break;
		}
		eight.rotateEff.to = Vector3.zero;

		eight.alphaEff.duration = alphaAppearTimeDuration;
		eight.rotateEff.duration = appearTimeDuration;

		eight.rotateDelayTime = eight.index * appearTimeDelay;
	}
	/// <summary>
	/// True only when twoDay is assigned and GameEight reports that the two-day award should show.
	/// </summary>
	private bool BeTwoDayAppear
	{
		get
		{
			if(twoDay!=null && GameEight.Instance.IfShowTwoDayAward())
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	private bool BeEightAppear
	{
		get
		{
			if (eight != null && GameEight.Instance.IfShowEightAward())
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
}
