/*
 * Runs the guild donation panel, which has three tiers. Init subscribes the contribute reply and
 * fills the guild level, XP, tier texts and the player's balances. Each tier button checks the
 * remaining donation count, then shows a confirm dialog with that tier's cost and attaches its
 * Donate method. Each Donate method detaches itself and sends its tier number, 1 to 3. The success
 * reply shows a message and redraws every label.
 */
using UnityEngine;

public class GameUI_UnionContribute : GameUI 
{
    public UISprite mLevelIconName;
    public UILabel mUnionExp;
    /// <summary>
    /// Three labels per tier, in order XP gain, personal contribution and cost; label i belongs to
    /// tier i / 3, so mDonate[4] is tier 1's contribution text.
    /// </summary>
    public UILabel[] mDonate;
    public UILabel mContribution;
    public UILabel mMoney;
    public UILabel mDiamond;

    void Awake()
    {
        this.Init();
    }

	void Start () {
	
	}

    public override void Init()
    {
        this.InitCallBack();
        this.InitGameData();

        this.PlayerUIAnimation();
    }

    public override void InitCallBack()
    {
        GameGuild.Instance.gameGuildContributeCallBack += new GameGuild.GameGuildContributeCallBack(ContributeHandler);
    }

    public override void UnitCallBack()
    {
        GameGuild.Instance.gameGuildContributeCallBack -= new GameGuild.GameGuildContributeCallBack(ContributeHandler);
    }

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

    public void juniorContribute()
    {
        // contributeNum counts the donations left; at 0 or below, all three tiers are blocked.
        if (GameGuild.Instance.mGuildContributeData.contributeNum <= 0)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Today has been Donated, only once a day.");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            // Tier buttons read contributes[0], [1] and [2] for their cost, the same entries
            // InitGameData shows.
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, string.Format("Are you sure spend {0} Sliver Coins for contributions?", GameGuild.Instance.mGuildContributeData.contributes[0].Cost));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            // Only the confirm path attaches DonateOne; it removes itself when it runs.
            GameUI_Confirm.Ins.clickConfirmCallBack += new GameUI_Confirm.ClickConfirmCallBack(this.DonateOne);
        }
    }

    public void secondaryContribute()
    {
        if (GameGuild.Instance.mGuildContributeData.contributeNum <= 0)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Today has been Donated, only once a day.");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, string.Format("Are you sure spend {0} diamonds for contributions?", GameGuild.Instance.mGuildContributeData.contributes[1].Cost));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            GameUI_Confirm.Ins.clickConfirmCallBack += new GameUI_Confirm.ClickConfirmCallBack(this.DonateTwo);
        }
    }

    public void seniorContribute() 
    {
        if (GameGuild.Instance.mGuildContributeData.contributeNum <= 0)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Today has been Donated, only once a day.");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, string.Format("Are you sure spend {0} diamonds for contributions?", GameGuild.Instance.mGuildContributeData.contributes[2].Cost));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            GameUI_Confirm.Ins.clickConfirmCallBack += new GameUI_Confirm.ClickConfirmCallBack(this.DonateThree);
        }
    }

    private void DonateOne()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= new GameUI_Confirm.ClickConfirmCallBack(this.DonateOne);
        // Tiers are sent 1-based: contributes[0] goes with 1, [1] with 2 and [2] with 3.
        GameGuild.Instance.GameGuildContribute(1);
    }

    private void DonateTwo()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= new GameUI_Confirm.ClickConfirmCallBack(this.DonateTwo);
        GameGuild.Instance.GameGuildContribute(2);
    }

    private void DonateThree()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= new GameUI_Confirm.ClickConfirmCallBack(this.DonateThree);
        GameGuild.Instance.GameGuildContribute(3);
    }

    private void ContributeHandler()
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Donated successfully");
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();

        // Redrawing picks up the new guild XP, contribution points and balances.
        this.InitGameData();
    }

    private void InitGameData()
    {
        int level = ServerGuild.Instance.MyGuildInfo.guildLevel;
        mLevelIconName.spriteName = "UnionRank_" + level;
        // Level 10 is treated as the top level, so XP progress is replaced by a fixed text.
        if (level == 10)
        {
            this.mUnionExp.text ="Full Level";
        }
        else
        {
            // "\\" is one backslash in the label, e.g. "350\500".
            this.mUnionExp.text = ServerGuild.Instance.MyGuildInfo.guildExp + "\\" + ServerGuild.Instance.MyGuildInfo.guildMaxExp;
        }
        // Steps by 3 per tier. mDonate.Length must be a multiple of 3 and at most three times the
        // number of tiers. Example: 9 labels give i = 0, 3, 6, which are tiers 0, 1 and 2.
        for (int i = 0; i < this.mDonate.Length; i += 3)
        {
            this.mDonate[i].text = "Increase " + GameGuild.Instance.mGuildContributeData.contributes[i / 3].Exp + " Guild XP";
            this.mDonate[i + 1].text = "Increase " + GameGuild.Instance.mGuildContributeData.contributes[i / 3].Contribute + " individual contributions";
            this.mDonate[i + 2].text = "x " + GameGuild.Instance.mGuildContributeData.contributes[i / 3].Cost;
        }
        // Guild points, money and gems are read again on each redraw, so they reflect the latest
        // donation.
        this.mContribution.text = GameGuild.Instance.guildPoint.ToString();
        this.mMoney.text = GamePlayer.Instance.data.money.ToString();
        this.mDiamond.text = GamePlayer.Instance.data.gem.ToString();
    }
}
