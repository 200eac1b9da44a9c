/*
 * Runs a two-tab list of tower rewards. ClickTab reads the tab index from the clicked object's
 * name. SetTitle swaps the tab sprites, and SetDatas loads the matching id list from ClientCopter
 * and passes it to InitData. SetOneItem fills each row's title and drop slots from datas, so
 * SetDatas must have run before any row is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Ctrl_TowerChengJiuManager : DynamicListManagerBase
{
    public UISprite[] tabBgSprites;
    public UISprite[] tabFontSprites;

    private List<string> datas;
    void Awake()
    {
        base.Awake();
    }

    public void Release()
    {
        GameTools.ReleaseUI(tabBgSprites);
        GameTools.ReleaseUI(tabFontSprites);
    }
    
    void Update()
    {
        DoUpdate();
    }


    public override void SetOneItem(DynamicListItemBase itemObj, object dataCtrl, int index)
    {
        base.SetOneItem(itemObj, dataCtrl, index);

        // The row id is taken from datas at index, not from dataCtrl.
        string id = datas[index];

        GameUI_Ctrl_TowerChengjiuItem item = (GameUI_Ctrl_TowerChengjiuItem)itemObj;

        // Example: index 2 gives Endless Tower 15, followed by the localized suffix.
        item.nameLabel.text = "Endless Tower " + (index+1) * 5 + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_131);

        TowerAwardInfoCtrl ctrl = ClientDropData.Instance.GetTowerAwardCtrl(id);
        for (int i = 0; i < item.nameLabels.Length; i++) 
        {
            // Slots beyond ctrl.names.Count are hidden. counts and iconTexs are read at the same
            // index as names.
            if (i < ctrl.names.Count)
            {
                item.dropObjs[i].SetActive(true);
                item.nameLabels[i].gameObject.SetActive(true);
                item.dropIconTexs[i].gameObject.SetActive(true);

                item.nameLabels[i].text = ctrl.names[i] + "*" + ctrl.counts[i];
                item.dropIconTexs[i].mainTexture = ctrl.iconTexs[i];
            }
            else 
            {
                item.dropObjs[i].SetActive(false);
                item.nameLabels[i].gameObject.SetActive(false);
                item.dropIconTexs[i].gameObject.SetActive(false);
            }
        }
    }

    public void ClickTab(GameObject obj)
    {
        // The tab's object name must be an integer such as 0 or 1, or int.Parse throws.
        int which = int.Parse(obj.name);
        SetTitle(which);
        SetDatas(which);
    }

    public void SetTitle(int index)
    {
        // 0 selects the first tab, and any other value selects the second.
        if (index == 0)
        {
            tabFontSprites[0].spriteName = "30Point_0";
            tabFontSprites[1].spriteName = "45Point_1";
            tabBgSprites[0].spriteName = "Ctrl_All_BiaoQian_Choose";
            tabBgSprites[1].spriteName = "Ctrl_All_BiaoQian_Nor";
        }
        else
        {
            tabFontSprites[0].spriteName = "30Point_1";
            tabFontSprites[1].spriteName = "45Point_0";
            tabBgSprites[0].spriteName = "Ctrl_All_BiaoQian_Nor";
            tabBgSprites[1].spriteName = "Ctrl_All_BiaoQian_Choose";
        }
    }

    public void SetDatas(int index)
    {
        if (index == 0)
        {
            datas = ClientCopter.Instance.pointDic["point30"];
        }
        else
        {
            datas = ClientCopter.Instance.pointDic["point45"];
        }
        //刷新数据
        List<object> objs = new List<object>();
        foreach (string id in datas) {
            objs.Add(id);
        }

        InitData(objs, CameraState.Top, 0);
    }


}
