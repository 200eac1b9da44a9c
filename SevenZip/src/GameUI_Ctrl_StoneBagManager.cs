/*
 * Drives the scrolling stone bag list built on DynamicListManagerBase. InitStones takes an already
 * filtered list. A coroutine sorts it by quality and level, waits one frame, then hands it to
 * InitData. SetOneItem then fills each GameUI_Ctrl_StoneItem row from its GameStoneCtrl. Awake
 * publishes the instance so that rows can reach the other rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//精灵宝可梦的背包show界面管理器
public class GameUI_Ctrl_StoneBagManager : DynamicListManagerBase
{
    public static GameUI_Ctrl_StoneBagManager instance;
    private List<GameStoneCtrl> stoneCtrls;

    void Awake()
    {
        base.Awake();

        instance = this;
    }


    void Update()
    {
        DoUpdate();
    }

    void LateUpdate()
    {
        base.LateUpdate();
    }


    public void Release()
    {
        for (int i = 0; i < itemObjs.Count; i++)
        {
            // Every row is cast to GameUI_Ctrl_StoneItem, so the list must hold only that item
            // type.
            GameUI_Ctrl_StoneItem item = (GameUI_Ctrl_StoneItem)itemObjs[i];
            item.Release();
        }
    }

    //数据之前已经被筛过来了
    public void InitStones(List<GameStoneCtrl> stones)
    {
        stoneCtrls = stones;
        StartCoroutine(Init());
    }

    private IEnumerator Init()
    {
        stoneCtrls = GameStone.Instance.SortStonesByQualityAndLevel(stoneCtrls, false, false);
        // yield return 1 only delays the rest of Init by one frame.
        yield return 1;

        List<object> objs = new List<object>();
        foreach (GameStoneCtrl ctrl in stoneCtrls)
        {
            objs.Add(ctrl);
        }
        InitData(objs, CameraState.Top, 0);
    }

    public override void SetOneItem(DynamicListItemBase itemObj, object dataCtrl, int index)
    {
        base.SetOneItem(itemObj, dataCtrl, index);
        GameUI_Ctrl_StoneItem item = (GameUI_Ctrl_StoneItem)itemObj;
        GameStoneCtrl ctrl = (GameStoneCtrl)dataCtrl;

        // Example: index 0 names the row item1, and a quality value of 3 gives the sprite
        // QualityBG_3.
        item.gameObject.name = "item" + (index + 1);

        item.stone = ctrl;

        item.levelLabel.text = "LV." + ctrl.level;
        item.levelLabel.gameObject.SetActive(true);

        item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(ctrl.icon);
        item.iconTex.gameObject.SetActive(true);

        item.nameLabel.text = ctrl.name;
        item.nameLabel.color = GameTools.GetSkillColor(ctrl.quality);

        item.qualityBgSprite.spriteName = "QualityBG_" + (int)ctrl.quality;

        item.qualityLabel.text = GameTools.GetQualityFont(ctrl.quality);

        item.SetTagState();

        item.effectValue.text = ctrl.val.ToString();

        // teamIndex -1 picks LANG_375, and any team picks LANG_374.
        if (ctrl.teamIndex == -1)
        {
            item.equitToLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_375);
        }
        else
        {
            item.equitToLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_374);
        }

    }
}
