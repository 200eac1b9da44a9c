/*
 * Shows one star slot as earned or unearned by toggling two objects so exactly one is active.
 */
using UnityEngine;

public class BattleStarCtrl : MonoBehaviour {

	public GameObject StarOK;
	public GameObject StarNo;
	void OnDestroy(){
		StarOK = null;
		StarNo = null;
	}

	public void SetStar(bool isDisplay){
		if (isDisplay)
		{
			StarOK.SetActive(true);
			StarNo.SetActive(false);
		}
		else
		{
			StarOK.SetActive(false);
			StarNo.SetActive(true);
		}
		
	}
}
