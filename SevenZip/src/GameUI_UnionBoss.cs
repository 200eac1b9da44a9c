/*
 * Shows the guild boss panel: name, total HP, quality, remaining attacks, either the kill info or
 * a damage progress bar, and the boss model under petRoot. Init subscribes four GameGuild
 * callbacks. User actions send requests through GameGuild and the replies come back through those
 * handlers. The refresh and hit replies redraw the panel through InitGameData, the pre-hit reply
 * loads the boss fight scene, and the rank reply fills a pool of rank rows that Update recycles
 * while the list scrolls. Confirm-dialog handlers are attached before the dialog is shown and
 * detach themselves when they fire.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_UnionBoss : GameUI 
{
    public GameObject mGuildBoss;
    public GameObject mHitRank;

    // 基本信息 0
    public UILabel mBossName;
    public UILabel mBossHp;
    public UILabel mBossQuality;
    public UILabel mHighHitPlayer;
    public UILabel mRestAttackTime;
    public UILabel mPercent;

    public GameObject petRoot;
    /// <summary>
    /// Used only as the denominator of the remaining-attacks label; AttackBoss limits attacks by
    /// hitnum alone.
    /// </summary>
    public int mBossHitNum=2;

    // 伤害信息 1
    public GameObject mStrukInfo;
    // 进度信息 1
    public GameObject mProgress;
    // 进度条 1
    public UISlider mPercentage;


    // 排名信息
    public List<GameUI_Ctrl_UnionBossHitItem> unioncheck;

    /// <summary>
    /// Display order of the pooled rank rows, top row first. InitRankData rebuilds it from
    /// unioncheck, and CheckPos rotates it while scrolling, so list[0] is always the top row and
    /// list[6] the bottom one; it needs at least seven entries.
    /// </summary>
    public List<GameUI_Ctrl_UnionBossHitItem> list;

    /// <summary>
    /// Rank entries from ServerGuild; each row shows AppearList[row.index].
    /// </summary>
    public List<GuildBossHitBean> AppearList;
    /// <summary>
    /// Reference point whose world y CheckPos compares with the top and bottom rows.
    /// </summary>
    public GameObject triggerObj;
    public UITable table;
    /// <summary>
    /// True when there are seven or more entries, so Update recycles rows; with fewer, every entry
    /// has its own row and no recycling runs.
    /// </summary>
    private bool needChange;

    void Awake()
    {
        this.Init();
    }

    void Start()
    {

    }

    /// <summary>
    /// Runs from Awake, so GameGuild's boss data must already be loaded when this panel is created.
    /// </summary>
    public override void Init()
    {
        this.InitCallBack();
        this.InitGameData();
    }

    public override void InitCallBack()
    {
        // Each handler added here is removed in UnitCallBack; removing a new delegate instance
        // works because delegates compare equal by target and method.
        GameGuild.Instance.gameGuildRefreshBossCallBack += new GameGuild.GameGuildRefreshBossCallBack(GuildRefreshBossHandler);
        GameGuild.Instance.gameGuildBossPreHitCallBack += new GameGuild.GameGuildBossPreHitCallBack(GuildBossPreHitHandler);
        GameGuild.Instance.gameGuildHitRankCallBack += new GameGuild.GameGuildHitRankCallBack(GuildShowRankHandler);
        GameGuild.Instance.gameGuildBossHitCallBack += new GameGuild.GameGuildBossHitCallBack(GuildBossHitHandler);
    }
    public override void UnitCallBack()
    {
        GameGuild.Instance.gameGuildRefreshBossCallBack -= new GameGuild.GameGuildRefreshBossCallBack(GuildRefreshBossHandler);
        GameGuild.Instance.gameGuildBossPreHitCallBack -= new GameGuild.GameGuildBossPreHitCallBack(GuildBossPreHitHandler);
        GameGuild.Instance.gameGuildHitRankCallBack -= new GameGuild.GameGuildHitRankCallBack(GuildShowRankHandler);
        GameGuild.Instance.gameGuildBossHitCallBack -= new GameGuild.GameGuildBossHitCallBack(GuildBossHitHandler);
    }

    /// <summary>
    /// Also closes the activity tab strip if one exists; its Close reopens the guild view through
    /// GameUI_Con_MyGuildActivity.
    /// </summary>
    public void ClickClose() 
    {
        CloseUI(GameUIType.NONE);


        if (GameUI_UnionHuodong.Ins != null)
            GameUI_UnionHuodong.Ins.Close();
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        this.Close();
    }

    private void Close() 
    {
        Destroy(this.gameObject);
    }


    /// <summary>
    /// 初始化游戏数据
    /// </summary>
    private void InitGameData()
    {
        // 基本信息
        string monsterId = GameGuild.Instance.mGuildBossData.boss.monsterId;
        // Name and quality come from the client table keyed by the server's monster id; the HP
        // label shows the total, not what is left.
        this.mBossName.text = ClientUnionBossData.Instance.dic[monsterId].name;
        this.mBossHp.text = GameGuild.Instance.mGuildBossData.boss.totalHp.ToString();

        // Quality 1 to 5 picks an NGUI colour tag ("[rrggbb]" text "[-]") and a language string;
        // any other value leaves the label's previous text.
        switch (ClientUnionBossData.Instance.dic[monsterId].quality)
        {
            case 1:
                //White
                this.mBossQuality.text = "[ffffff]"+ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_23)+"[-]";
                break;
            case 2:
                //Green
                this.mBossQuality.text = "[00b91a]"+ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_24) + "[-]";
                break;
            case 3:
                //Blue
                this.mBossQuality.text = "[2779dc]" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_25) + "[-]";
                break;
            case 4:
                //Purple
                this.mBossQuality.text = "[eb45e1]" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_26) + "[-]";
                break;
            case 5:
                //Orange
                this.mBossQuality.text = "[ff9a3e]" + ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_27) + "[-]";
                break;
        }

        // Shows e.g. "Remaind Times:1/2" for hitnum 1 with mBossHitNum 2.
        this.mRestAttackTime.text = "Remaind Times:" + GameGuild.Instance.mGuildBossData.hitnum + "/" + mBossHitNum;

        //进度信息 1
        //进度条 1
        if (GameGuild.Instance.mGuildBossData.boss.leftHp == 0)
        {
            //击杀Boss
            this.mStrukInfo.SetActive(true);
            this.mProgress.SetActive(false);

            // A boss with leftHp 0 shows the damage panel with the top hitter's name instead of
            // the progress bar.
            this.mHighHitPlayer.text = GameGuild.Instance.mGuildBossData.beatBosstopName;

        }
        else
        {
            this.mStrukInfo.SetActive(false);
            this.mProgress.SetActive(true);

            float boss_left = GameGuild.Instance.mGuildBossData.boss.leftHp;
            float boss_full = GameGuild.Instance.mGuildBossData.boss.totalHp;
            // Fraction of HP already dealt. Example: leftHp 2500 of totalHp 10000 gives 1 - 0.25 =
            // 0.75, shown as "75.00%" and slider 0.75. The operands are floats, so the division is
            // not an integer division.
            float percen = 1 - boss_left / boss_full;

            this.mPercent.text =  (percen*100).ToString("F2")+"%";
            this.mPercentage.sliderValue = percen;
        }


        //怪物图像
        foreach (Transform tf in this.petRoot.transform) GameObject.Destroy(tf.gameObject);
        // The old model children were removed just above, so repeated refreshes do not stack
        // models; the model file comes from the monster's imageId.
        string mons_file = ClientMonsterData.Instance.GetClientMonsterCtrl(monsterId).imageId;
        GameObject _ob = HxSingleton<HxIO>.Ins.LoadPet(mons_file);

        Vector3 vs = _ob.transform.localScale;
        // The model is given a fixed uniform scale of 35, then a fixed local offset and a 225°
        // turn about y.
        vs.x = 35;
        vs.y = 35;
        vs.z = 35;
        _ob.transform.localScale = vs;

        // The parent is set before localPosition and localRotation, so the offset and turn are
        // measured in petRoot's space.
        _ob.transform.parent = this.petRoot.transform;
        _ob.transform.localPosition = new Vector3(0, -140, -200);
        _ob.transform.localRotation = Quaternion.Euler(0, 225, 0);

        //Set layer
        Transform[] childs = _ob.GetComponentsInChildren<Transform>();
        // Every child takes this panel's layer, which decides which cameras render the model.
        foreach (Transform tf in childs) tf.gameObject.layer = this.gameObject.layer;
    }

    // Public Interface

    /// <summary>
    /// 刷新Boss
    /// </summary>
    public void RefreshBoss()
    {
        // The gem balance is checked locally first; if it is short, only an info dialog is shown
        // and no request is sent.
        if (GamePlayer.Instance.data.gem < ClientBaseConfig.Instance.data.guildRefBossGem)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_216));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, string.Format("Are you sure spend {0} diamonds refreshing boss?", ClientBaseConfig.Instance.data.guildRefBossGem));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            // RefBoss is attached only on the confirm path and detaches itself when it fires, so a
            // later confirm in another dialog does not refresh again.
            GameUI_Confirm.Ins.clickConfirmCallBack += new GameUI_Confirm.ClickConfirmCallBack(this.RefBoss);
        }
    }

    void RefBoss()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= new GameUI_Confirm.ClickConfirmCallBack(this.RefBoss);
        // The reply arrives through GuildRefreshBossHandler, which redraws the panel.
        GameGuild.Instance.GameGuildRefreshBoss();
    }

    /// <summary>
    /// 请求刷新
    /// </summary>
    private void GuildRefreshBossHandler()
    {
        this.InitGameData();
    }

    // ------------------------------------------------------------

    /// <summary>
    /// 显示痛击排行榜
    /// </summary>
    public void ShowHitRank()
    {
        // The rank list arrives through GuildShowRankHandler, which fills the rows and swaps to
        // the rank panel.
        GameGuild.Instance.GameGuildHitRank();
    }

    private void GuildShowRankHandler()
    {
        InitRankData();
        mHitRank.SetActive(true);
        mGuildBoss.SetActive(false);

        this.PlayerUIAnimation();
    }

    //排行榜初始化
    private void InitRankData()
    {
        this.AppearList = ServerGuild.Instance.GuildBossHitList;

        // Seven matches the number of rows CheckPos cycles through.
        if (this.AppearList.Count >= 7)
        {
            needChange = true;
        }
        else
        {
            needChange = false;
        }

        int dat_len = this.AppearList.Count;

        // Resets this panel's y offset and the y of its clip range to 0, so the rank list starts
        // scrolled to the top.
        base.gameObject.transform.localPosition = new Vector3(base.transform.localPosition.x, 0, 0);
        Vector4 v4 = base.gameObject.GetComponent<UIPanel>().clipRange;
        v4.y = 0;
        base.gameObject.GetComponent<UIPanel>().clipRange = v4;



        for (int a = 0; a < this.unioncheck.Count; a++)
        {
            // Restores the base row order and each row's baseIndex before rows are filled, undoing
            // any rotation from earlier scrolling.
            this.list[a] = this.unioncheck[a];
            this.unioncheck[a].index = this.unioncheck[a].baseIndex;
            // Rows past the data count are hidden. Example: 4 entries give visible rows 0 to 3.
            // Here rows take AppearList[a] by position, not by their index field.
            if (a <= dat_len - 1)
            {
                this.unioncheck[a].Init(this.AppearList[a]);
                this.unioncheck[a].gameObject.SetActive(true);
            }
            else
            {
                this.unioncheck[a].gameObject.SetActive(false);
            }
        }
        // The table repositions on its next update without sorting, so the rows keep the order in
        // list.
        table.repositionNow = true;
        table.sorted = false;

    }

    void Update()
    {
        if (needChange)
        {
            CheckPos();
        }
    }

    /// <summary>
    /// Adds the top and bottom rows' y offsets from triggerObj; the sum stays near 0 while the rows
    /// sit centred on it. Below -150, the bottom row is moved 756 local units up and becomes the
    /// new top row. Above 150, the top row is moved 756 down and becomes the bottom row. Each moved
    /// row shifts its index by 7 and rebinds to that entry.
    /// </summary>
    public void CheckPos()
    {
        UnityEngine.GameObject Root = this.list[0].gameObject;
        UnityEngine.GameObject LowIndexRoot = this.list[6].gameObject;

        float n = Root.transform.position.y - this.triggerObj.transform.position.y;
        float y = LowIndexRoot.transform.position.y - this.triggerObj.transform.position.y;

        float CurrentY = n + y;

        if (CurrentY < -150)
        {
            // Stops at the list head: once the top row shows entry 0, nothing is moved above it.
            if (!this.Topest())
            {
                this.list[6].gameObject.transform.localPosition += new Vector3(0, 756, 0);

                GameUI_Ctrl_UnionBossHitItem Item = this.list[6];

                this.list.RemoveAt(6);

                this.list.Insert(0, Item);
                // Example: a bottom row showing entry 8 becomes the top row showing entry 1.
                Item.index -= 7;
                Item.Init(this.AppearList[Item.index]);
            }
        }
        else if (CurrentY > 150)
        {
            if (!this.Butest())
            {
                GameUI_Ctrl_UnionBossHitItem Item = this.list[0];

                // Example with 10 entries: a top row at index 2 may move (2 + 7 = 9 < 10) and
                // shows entry 9; at index 3 it would pass the end, so nothing moves.
                if (Item.index + 7 >= this.AppearList.Count)
                {
                    return;
                }

                this.list[0].gameObject.transform.localPosition -= new Vector3(0, 756, 0);

                this.list.RemoveAt(0);
                this.list.Add(Item);
                Item.index += 7;
                Item.Init(this.AppearList[Item.index]);
            }
        }
    }

    public bool Topest()
    {
        if (this.list[0].index == 0) { return true; }
        return false;
    }
    /// <summary>
    /// True once the bottom row shows the last entry, so no row is moved below it.
    /// </summary>
    public bool Butest()
    {
        if (this.list[6].index >= this.AppearList.Count - 1) { return true; }
        return false;
    }

    public void CloseRank()
    {
        // Hides the rank row container from the base class and returns to the boss view.
        uiCtrl.SetActive(false);
        mGuildBoss.SetActive(true);

        mHitRank.SetActive(false);
    }

    // ------------------------------------------------------------

    /// <summary>
    /// 攻击Boss
    /// </summary>
    public void AttackBoss()
    {
        // Attacks are counted down by the server data in hitnum; at 0 or less only a message is
        // shown.
        if (GameGuild.Instance.mGuildBossData.hitnum <= 0)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Times has run out");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            // GuildBossPreHitHandler loads the boss fight scene when the server replies.
            GameGuild.Instance.GameGuildBossPreHit();
        }
    }

    private void GuildBossPreHitHandler()
    {
        PELTERIA_SceneManager.Ins.BeginLoadFightScene(SceneManager.SCENE.Boss, FightType.None);
    }
    private void GuildBossHitHandler()
    {
        // The hit result's new HP and attack count are redrawn.
        this.InitGameData();
    }

}
