/*
 * Holds the UI references and slot index for one dropped-item cell; GameWin fills these fields
 * when it lays out battle drops.
 */
using UnityEngine;

public class DropItem : MonoBehaviour {
	
	public UITexture iconTex;
	public UISprite qualitySprite;
	public UILabel countLabel;
	public UILabel nameLabel;
	public DropCtrl dropCtrl;
	public GameUI_Ctrl_Icon iconCtrl;
	public int index;
	private void OnDestroy()
	{
		iconTex = null;
		qualitySprite = null;
		dropCtrl = null;
		iconCtrl = null;
	}
	
	
	private void ShowDetail() {
	}
	
	public void Show() {
		
	}
}
