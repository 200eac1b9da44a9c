using UnityEngine;

/// <summary>
/// One result slot in the ten-result grid or a single skill reveal.
/// </summary>
public class GameUI_Ctrl_MallEffect_Item : MonoBehaviour {
    public MeshRenderer iconRender;
    public MeshRenderer qualityRender;
    public MeshRenderer starRender;
    /// <summary>
    /// May be null or empty; InitSkillOne then skips the stars and nature icon.
    /// </summary>
    public TweenScale[] starScales;
    public TweenScale natureScale;
    public UISprite natureTypeSprite;
    public UILabel skillNameLabel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Release() {
        natureTypeSprite = null;
    }
}
