/*
 * Runs the guild prayer wheel. Start subscribes to the activity and prayer replies and requests
 * the activity, whose reply fills every prize cell. BlessOne asks for confirmation when no free
 * prayer is left, then sends the request behind a waiting overlay. The reply marks the matching
 * slot and starts the spin. Update steps a highlight around the cells, slows it once the target is
 * known, and stops there before showing the drops.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_UnionBless : GameUI
{
    /// <summary>
    /// Seconds between highlight steps at full speed; drawFrequency grows from this value while
    /// slowing and is reset to it on stop.
    /// </summary>
    private const float FREQUENCY = 0.1f;
    private float drawFrequency = FREQUENCY;

    public GameObject chooseItme;

    public GameObject collider;

    public GameUI_Ctrl_UnionBlessItme[] items;

    public UILabel labelPoint;

    public UILabel labelCost;

    //当前选中Index
    public int targetIndex = -1;
    private bool isbeginDraw = false;

    /// <summary>
    /// Cell where the last spin stopped; a larger value makes the next slowdown gentler.
    /// </summary>
    private int lastIndex;
    private int curIndex;
    private int indexCount;
    private int stopIndexCount; //减速计算 
    float dtime = 0;
    private List<GameDropCtrl> getList;

    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        InitCallBack();
        GameGuild.Instance.GameGetGuildActivity();
    }

    private void guildActivityCallBack()
    {
        // The activity handler removes itself, so only the first reply rebuilds the panel.
        GameGuild.Instance.gameGuildActivityCallBack -= this.guildActivityCallBack;
        UICtrlShow();
        Init();
    }

    /// <summary>
    /// Needs blessDrop to have at least items.Length entries, or blessDrops[i] throws.
    /// </summary>
    public override void Init()
    {
        this.labelPoint.text = GameGuild.Instance.guildPoint.ToString();
        this.labelCost.text = string.Format("Every pray cost \n{0} individual contributions", ClientBaseConfig.Instance.data.guildBlessGem);
        GuildBlessDrop[] blessDrops = GameGuild.Instance.blessDrop.ToArray();
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Init(blessDrops[i]);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (this.isbeginDraw)
        {
            if (dtime > drawFrequency)//滚动不需要匀速
            {
                this.curIndex++;
                if (this.curIndex > this.items.Length - 1)
                {
                    this.curIndex = 0;
                }
                this.indexCount++;
                chooseItme.transform.localPosition = this.items[this.curIndex].transform.localPosition;
                // The first 28 steps always run at full speed, and slowing starts only once the
                // prayer reply has set a target above 0.
                if (this.indexCount >= 7 * 4 && targetIndex > 0)
                {
                    // Each slowed step adds 0.5 / (lastIndex + 14) seconds. With lastIndex 0 that
                    // is about 0.036, so after 15 slowed steps a step takes about 0.64 seconds.
                    this.drawFrequency += 0.5f / (lastIndex + 14f);
                    this.stopIndexCount++;
                    // Stopping needs more than 14 slowed steps and the highlight on the target
                    // cell; targetIndex is one-based, so a target of 3 stops on cell 2.
                    if (this.stopIndexCount > 7 * 2 && this.curIndex == this.targetIndex - 1)
                    {
                        // Resetting the counters, the timer and targetIndex lets the next reply
                        // start a new spin at full speed.
                        this.drawFrequency = FREQUENCY;
                        this.indexCount = 0;
                        this.stopIndexCount = 0;
                        isbeginDraw = false;
                        dtime = 0;
                        targetIndex = -1;
                        lastIndex = curIndex;
                        collider.SetActive(false);
                        GameTools.ShowDrops(getList,this.transform);
                        Debug.Log("stop");
                        return;
                    }
                }
                dtime = 0;
            }
            dtime += Time.deltaTime;
        }
    }

    public void BlessOne()
    {
        // With no free prayers left, the request waits for the player to confirm spending
        // contributions, and the confirm handler sends it.
        if (GameGuild.Instance.mGuildBlessData.isFreebless <= 0)//消耗个人贡献
        {

            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, string.Format("Are you sure spend {0} contributions draw once?", GameGuild.Instance.mGuildBlessData.blessConsumption));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            GameUI_Confirm.Ins.clickConfirmCallBack += this.BlessOneConfirmCallBacks;
        }
        else
        {
            GameGuild.Instance.GameGuildBless(1);
            GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
        }

    }

    private void BlessOneConfirmCallBacks()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= this.BlessOneConfirmCallBacks;
        GameGuild.Instance.GameGuildBless(1);
        GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
    }

    private void BlessOneCallBack(List<GameDropCtrl> drop)
    {
        Debug.Log("droptype:" + drop[0].type + "id:" + drop[0].id + "count:" + drop[0].count);
        GuildBlessDrop[] blessDrops = GameGuild.Instance.blessDrop.ToArray();
        // Every drop is tried against every slot and each match overwrites targetIndex, so the
        // highest matching slot wins; if nothing matches, targetIndex keeps its current value.
        for (int i = 0; i < blessDrops.Length; i++)
        {
            for (int k = 0; k < drop.Count; k++)
            {
                if (drop[k].type == DropType.GEM || drop[k].type == DropType.GOLD)
                {
                    if ((int)drop[k].type == blessDrops[i].dropType && blessDrops[i].count == drop[k].count)
                    {
                        targetIndex = i + 1;
                    }
                }
                else if (drop[k].type == DropType.CARD && (int)drop[k].type == blessDrops[i].dropType)
                {
                    // Card and equipment drops hold a key into the GameCards or GameEquipment
                    // dictionary, whose cardId or equipId is compared with the slot's dropId.
                    if (GameCards.Instance.dic[drop[k].id].cardId.Equals(blessDrops[i].dropId) && blessDrops[i].count == drop[k].count)
                    {
                        targetIndex = i + 1;
                    }
                }
                else if (drop[k].type == DropType.EQUIP && (int)drop[k].type == blessDrops[i].dropType)
                {
                    if (GameEquipment.Instance.dic[drop[k].id].equipId.Equals(blessDrops[i].dropId) && blessDrops[i].count == drop[k].count)
                    {
                        targetIndex = i + 1;
                    }
                }
                else if (blessDrops[i].dropType == (int)drop[k].type && blessDrops[i].dropId == drop[k].id && blessDrops[i].count == drop[k].count)
                {
                    targetIndex = i + 1;
                }
            }
        }

        getList = drop;
        GameUI_Neting.Ins.CloseUI(GameUIType.NONE);
        // The collider object is active for the whole spin and is switched off when the spin
        // stops.
        collider.SetActive(true);
        isbeginDraw = true;
        labelPoint.text = GameGuild.Instance.guildPoint.ToString();
    }

    public override void InitCallBack()
    {
        GameGuild.Instance.gameGuildActivityCallBack += this.guildActivityCallBack;
        GameGuild.Instance.gameGuildBlessCallBack += this.BlessOneCallBack;
    }

    public override void UnitCallBack()
    {
        // Only the prayer handler is removed here; the activity handler removes itself when its
        // reply arrives.
        GameGuild.Instance.gameGuildBlessCallBack -= this.BlessOneCallBack;
    }

    public void ClickClose()
    {
        this.CloseUI(GameUIType.NONE);
		if (GameUI_UnionHuodong.Ins != null) {
			GameUI_UnionHuodong.Ins.Close();
		}
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();
    }

    private void Close()
    {
        // Cell references are dropped before the panel is destroyed, then unused assets are
        // unloaded and a garbage collection is forced.
        foreach (GameUI_Ctrl_UnionBlessItme item in items)
        {
            item.Clear();
        }
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

}
