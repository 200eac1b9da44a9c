/*
 * Holds the widgets of one training slot, which GameUI_Ctrl_PetEducate restyles; Release drops the
 * sprite and texture references.
 */
using UnityEngine;

public class GameUI_Ctrl_PetEducateItem : MonoBehaviour {
	public UILabel starLabel;
	public UILabel gemsLabel;
	public UISprite bgSprite;
	public UISprite openLevelSprite;
	public UISprite stateSprite;

	public GameObject gemsObj;
	public GameObject starObj;
	public UITexture iconTex;

	void Start () {
		
	}
	
	void Update () {
	
	}

	public void Release(){
		iconTex = null;
		bgSprite = null;
		openLevelSprite = null;
		stateSprite = null;
	}
}
