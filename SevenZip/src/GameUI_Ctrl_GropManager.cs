/*
 * Drives the gold tower ranking screen: difficulty tabs, and rows showing the gem counts stored
 * per difficulty in ClientCopter.Instance.towerGroupDic. A tab click parses the tab's object name
 * as its index, highlights that tab and fills every row from the matching list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 金币塔领主模式尝试界面控制
/// </summary>
public class GameUI_Ctrl_GropManager : MonoBehaviour {

    public GameUI_Ctrl_GropItem[] items;
    /// <summary>
    /// 难度分隔
    /// </summary>
    public UISprite[] tabBgSprites;
    public UISprite[] tabFontSprites;
    private List<int> datas;
	// Use this for initialization
	void Start () {
	
	}
    public void Release()
    {
        GameTools.ReleaseUI(tabBgSprites);
        GameTools.ReleaseUI(tabFontSprites);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Release();
        }
    }
	// Update is called once per frame
	void Update () {
	    
	}
    /// <summary>
    /// 点击不同难度显示对应排名前三情况
    /// </summary>
    /// <param name="obj">点击的难度页签的Obj</param>
    public void ClickTab(GameObject obj)
    {
        // Tab objects must be named by their index, such as "1"; a non-numeric name makes
        // int.Parse throw.
        int index = int.Parse(obj.name);
        SetTitle(index);
        SetData(index);
    }

    public void SetTitle(int index)
    {
        // The loop runs over tabFontSprites, so tabBgSprites needs at least as many entries.
        for (int i = 0; i < tabFontSprites.Length; i++)
        {
            if (i == index)
            {
                // The chosen tab's text sprite ends in "_0" and the others in "_1". For example,
                // with tab 2 selected the sprites are "0_1", "1_1" and "2_0".
                tabFontSprites[i].spriteName = i + "_0";
                tabBgSprites[i].spriteName = "Ctrl_All_BiaoQian_Choose";
            }
            else
            {
                tabFontSprites[i].spriteName = i + "_1";
                tabBgSprites[i].spriteName = "Ctrl_All_BiaoQian_Nor";
            }
        }
    }

    public void SetData(int index)
    {
        string key = string.Empty;
        // Indexes 0, 1 and 2 map to group30, group50 and group70; any other index, including a
        // negative one, falls to group100.
        if (index == 0)
        {
            key = "group30";
        }
        else if (index == 1)
        {
            key = "group50";
        }
        else if (index == 2)
        {
            key = "group70";
        }
        else
        {
            key = "group100";
        }
        // The key must exist in towerGroupDic, or the lookup throws.
        datas = ClientCopter.Instance.towerGroupDic[key];
        for (int i = 0; i < items.Length; i++)
        {
            GameUI_Ctrl_GropItem go = items[i];
            // The first three rows show sprites RankNum1 to RankNum3 over the TowerRank1
            // background. Later rows show their 1-based rank as text, so row index 3 shows "4".
            if (i < 3)
            {
                go.bgTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("TowerRank1");
                go.posSprite.gameObject.SetActive(true);
                go.rankPosLabel.gameObject.SetActive(false);
                go.posSprite.spriteName = "RankNum" + (i + 1);
            }
            else
            {
                go.bgTex.mainTexture = HxSingleton<HxIO>.Ins.LoadOther("TowerRank2");
                go.posSprite.gameObject.SetActive(false);
                go.rankPosLabel.gameObject.SetActive(true);
                go.rankPosLabel.text = (i + 1).ToString();
            }
            // The list needs at least items.Length entries, one gem count per row.
            go.gemCountLabel.text = "X" + datas[i];
        }
    }
}
