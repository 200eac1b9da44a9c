/*
 * Freeze plays the scale tween with true and Melt with false.
 */
using UnityEngine;
public class TxICE : MonoBehaviour {
	public TweenScale ScaleTweener;
	
	public void Freeze() {
		ScaleTweener.Play(true);
	}
	
	public void Melt() {
		ScaleTweener.Play(false);
	}
}
