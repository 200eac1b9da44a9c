using UnityEngine;

/// <summary>
/// One reward slot in a gift pack's contents view.
/// </summary>
public class GameUI_Ctrl_MallLiBaoViewItem : MonoBehaviour {
    public UITexture iconTex;
    public UISprite quaSprite;
    public UILabel nameLabel;
    public UILabel countLabel;
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

    /// <summary>
    /// Clears references so the texture and sprite can be released.
    /// </summary>
    public void Release() {
        iconTex = null;
        quaSprite = null;
    }
}
