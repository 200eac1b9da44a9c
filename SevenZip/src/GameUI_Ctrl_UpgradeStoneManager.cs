/*
 * Feeds the upgrade-stone list. Init gathers the player's stones, sorts them, drops equipped ones
 * and the stone being upgraded, may auto-pick some, then passes them to the base InitData.
 * SetOneItem binds each stone to a row and lets the row take back an earlier choice. GetRowCount
 * and GetTotalRows split the stone count into rows of horizontalItemCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_UpgradeStoneManager : DynamicListManagerBase
{
    public static GameUI_Ctrl_UpgradeStoneManager instance;
    public List<GameStoneCtrl> stoneCtrls;

    private void Awake()
    {
        base.Awake();
        instance = this;
    }

    public void Release()
    {
        for (int i = 0; i < itemObjs.Count; i++)
        {
            (itemObjs[i] as GameUI_Ctrl_UpgradeStoneItem).Release();
        }
    }

    void Start()
    {
    }

    void Update()
    {
        DoUpdate();
    }

    void LateUpdate()
    {
        base.LateUpdate();
    }

    public void InitStones(bool isAutoAdd)
    {
        StartCoroutine(Init(isAutoAdd));
    }

    IEnumerator Init(bool isAutoAdd)
    {
        stoneCtrls = GameStone.Instance.GetStones();
        stoneCtrls = GameStone.Instance.SortStonesByQualityAndLevel(stoneCtrls, true, true);
        // A non-null yield such as this waits one frame, and so does the later yield of 5.
        yield return 1;
        stoneCtrls = GameStone.Instance.RemoveEquipedStone(stoneCtrls, GameStone.Instance.GetEquipedStones());

        //移除当前强化的符文
        stoneCtrls.Remove(GameUI_Ctrl_UpgradeStone.instance.stone);

        if (isAutoAdd)
        {
            // The returned list replaces the full one, and rows learn which stones are picked from
            // each stone's isChoose flag in SetOneItem.
            stoneCtrls = GameStone.Instance.GetLowQuaStoneChoosen(stoneCtrls);
        }
        yield return 5;

        List<object> objs = new List<object>();
        foreach (GameStoneCtrl st in stoneCtrls)
        {
            objs.Add(st);
        }

        InitData(objs, CameraState.Top, 0);
    }

    public override void SetOneItem(DynamicListItemBase itemObj, object dataCtrl,int index)
    {
        base.SetOneItem(itemObj, dataCtrl,index);
        GameUI_Ctrl_UpgradeStoneItem item = itemObj as GameUI_Ctrl_UpgradeStoneItem;
        GameStoneCtrl ctrl = dataCtrl as GameStoneCtrl;
        // Row objects get 1-based names, so index 0 becomes item1.
        itemObj.gameObject.name = "item" + (index + 1).ToString();

        item.stone = ctrl;
        item.levelLabel.text = "LV." + ctrl.level;
        item.levelLabel.gameObject.SetActive(true);
        item.iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadStone(ctrl.icon);
        item.iconTex.gameObject.SetActive(true);
        item.nameLabel.text = ctrl.name;
        item.nameLabel.color = GameTools.GetSkillColor(ctrl.quality);
        item.exp = ctrl.GetOfferExp();
        item.ShowTag(ctrl.isChoose);
    }

    /// <summary>
    /// Rows count from 1. With 10 stones and 4 per row there are 3 rows: rows 1 and 2 give 4, row 3
    /// gives 10 % 4 = 2, and row 4 gives 0.
    /// </summary>
    public int GetRowCount(int rowNum)
    {
        int rows = GetTotalRows();
        if (rowNum > rows)
        {
            return 0;
        }

        int maxRowsByN = stoneCtrls.Count / horizontalItemCount;
        if (rowNum == (maxRowsByN + 1))
        {
            return (stoneCtrls.Count % horizontalItemCount);
        }

        return horizontalItemCount;
    }

    private int GetTotalRows()
    {
        if ((stoneCtrls.Count % horizontalItemCount) == 0)
            return (stoneCtrls.Count / horizontalItemCount);

        return (stoneCtrls.Count / horizontalItemCount) + 1;
    }
}
