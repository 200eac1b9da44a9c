/*
 * Plays a half-second upgrade effect by restarting position, scale and alpha tweens. Over then
 * disables the tweens and hides this object, and when last is set it also hides the hide object.
 */
using UnityEngine;

public class GameUI_UpgradeEff : MonoBehaviour
{
	public TweenPosition posEff;

	public TweenScale scaEff;

	public TweenAlpha alpEff;

	public bool last;

	public GameObject hide;

	public void Clear()
	{
		this.posEff = null;
		this.scaEff = null;
		this.alpEff = null;
		this.hide = null;
	}

	/// <summary>
	/// Play this instance.
	/// </summary>
	public void Play()
	{
		this.posEff.enabled = true;
		this.posEff.Reset();
		this.posEff.Play(true);
		this.scaEff.enabled = true;
		this.scaEff.Reset();
		this.scaEff.Play(true);
		this.alpEff.enabled = true;
		this.alpEff.Reset();
		this.alpEff.Play(true);
		// Invoke calls Over by name after 0.5 seconds.
		base.Invoke("Over", 0.5f);
	}

	/// <summary>
	/// Overs this instance.
	/// </summary>
	public void Over()
	{
		this.posEff.enabled = false;
		this.scaEff.enabled = false;
		this.alpEff.enabled = false;
		base.gameObject.SetActive(false);
		if (this.last)
		{
			this.hide.SetActive(false);
		}
	}
}
