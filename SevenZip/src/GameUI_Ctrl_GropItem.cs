/*
 * Holds the labels, position sprite and background of one gold tower ranking row. Setting flag at
 * run time makes the next Update search the children once, fill those fields by child name and
 * texture scale, and clear flag.
 */
using UnityEngine;

/// <summary>
/// 金币塔前三名列表项
/// </summary>
public class GameUI_Ctrl_GropItem : MonoBehaviour {

    public UILabel gemCountLabel;
	public UILabel rankPosLabel;
    public UILabel infoLabel;
    public UISprite posSprite;
    public UITexture bgTex;

    public bool flag;
    public void Release()
    {
        // Only posSprite and bgTex are nulled; the labels stay referenced.
        posSprite = null;
        bgTex = null;
    }
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        if (flag)
        {
            // flag is reset before the search, so each setting of flag triggers exactly one
            // search.
            flag = false;
            Test();
        }
	}
    /// <summary>
    /// 测试用
    /// </summary>
    private void Test()
    {
        UILabel[] comps = gameObject.GetComponentsInChildren<UILabel>();
        foreach (UILabel label in comps)
        {
            // Labels are matched by exact object name. A label with none of the three names is
            // ignored, and if several share a name, the last one found wins.
            if (label.name.Equals("LabelName"))
            {
                infoLabel = label;
            }
            else if (label.name.Equals("LabelPos"))
            {
                rankPosLabel = label;
            }
            else if (label.name.Equals("LabelCount"))
            {
                gemCountLabel = label;
            }
        }
        UITexture[] texcomps = gameObject.GetComponentsInChildren<UITexture>();
        foreach (UITexture tex in texcomps)
        {
            // The background is the first child texture whose local scale x is above 50.
            if (tex.transform.localScale.x > 50)
            {
                bgTex = tex;
                break;
            }
        }
        // The first UISprite found on this object or its children becomes posSprite.
        posSprite = gameObject.GetComponentInChildren<UISprite>();
    }
}
