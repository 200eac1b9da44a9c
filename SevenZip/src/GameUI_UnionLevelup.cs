/*
 * Runs the guild level-up panel. Awake sets Ins, subscribes the level-up reply, fills labels from
 * ServerGuild's MyGuildInfo and plays the open animation. ClickLevelUp offers a confirm dialog
 * only when guild XP has reached the maximum. LevelUp then sends the guild id, and the reply shows
 * a success message and redraws. Closing frees unused assets, forces a collection, destroys the
 * panel and reopens the guild view.
 */
using UnityEngine;

public class GameUI_UnionLevelup : GameUI 
{

    public static GameUI_UnionLevelup Ins;

    public UILabel mUnionName;
    public UILabel mUnionLevel;
    public UILabel mUnionIcon;
    public UILabel mNextUnionIcon;
    public UILabel mMemberNum;
    public UILabel mUnionExp;
    public UILabel mNextMemberNum;
    public UILabel mMoney;

    public GameObject mNext;
    public GameObject mMaxLevel;

    void Awake()
    {
        Ins = this;
        this.Init();
    }

    void Clear()
    {
        // Unloads assets nothing references anymore and forces a garbage collection; it runs each
        // time the panel closes.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public override void Init()
    {
        this.InitCallBack();
        this.InitData();

        this.PlayerUIAnimation();
    }

    public override void InitCallBack()
    {
        GameGuild.Instance.gameGuildLevelUpCallBack += new GameGuild.GameGuildLevelUpCallBack(LevelUpHandler);
    }

    public override void UnitCallBack()
    {
        GameGuild.Instance.gameGuildLevelUpCallBack -= new GameGuild.GameGuildLevelUpCallBack(LevelUpHandler);
    }

    private void Close()
    {
        Clear();
        Destroy(this.gameObject);

        // The guild screen is reopened after this panel is scheduled for destruction.
        GameUI_Con_UnionLevelup.Ins.OpenGuild();
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        this.Close();
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
    }

    public void ClickLevelUp()
    {
        // XP is checked locally; below the maximum only a message is shown.
        if (ServerGuild.Instance.MyGuildInfo.guildExp >= ServerGuild.Instance.MyGuildInfo.guildMaxExp)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, string.Format("Are you sure spend {0} Sliver Coins for upgrating?", ServerGuild.Instance.MyGuildInfo.levelupGold));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            // LevelUp detaches itself when the confirm fires.
            GameUI_Confirm.Ins.clickConfirmCallBack += new GameUI_Confirm.ClickConfirmCallBack(this.LevelUp);

        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Insufficient guild experience");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    private void LevelUp()
    {
        GameUI_Confirm.Ins.clickConfirmCallBack -= new GameUI_Confirm.ClickConfirmCallBack(this.LevelUp);
        // The reply arrives through LevelUpHandler, which redraws with the new level.
        GameGuild.Instance.GameGuildLevelUp(ServerGuild.Instance.MyGuildInfo.guildId);
    }

    private void LevelUpHandler()
    {
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Upgrade successful");
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        this.InitData();
    }

    private void InitData()
    {
        int currentLevel = ServerGuild.Instance.MyGuildInfo.guildLevel;
        // Level 10 is the top level: the next-level block is hidden and XP shows a fixed text.
        if (currentLevel == 10)
        {
            this.mNext.SetActive(false);
            this.mMaxLevel.SetActive(true);
            this.mUnionExp.text = "Full Level";
        }
        else
        {
            this.mNext.SetActive(true);
            this.mMaxLevel.SetActive(false);
            this.mNextUnionIcon.text = (currentLevel + 1).ToString();
            // Next level and its member cap come from the client guild table, e.g. level 3 shows 4
            // and GetMaxNumber(4).
            this.mNextMemberNum.text = ClientGuildData.Instance.GetMaxNumber(currentLevel + 1).ToString();

            if (ServerGuild.Instance.MyGuildInfo.guildExp >= ServerGuild.Instance.MyGuildInfo.guildMaxExp)
            {
                this.mUnionExp.text = ServerGuild.Instance.MyGuildInfo.guildExp + "\\" + ServerGuild.Instance.MyGuildInfo.guildMaxExp;
            }
            else
            {
                // Short XP is tinted red, e.g. 300 of 500 gives "[ff0000]300[-]\500"; "\\" is one
                // backslash.
                this.mUnionExp.text = "[ff0000]" + ServerGuild.Instance.MyGuildInfo.guildExp + "[-]\\" + ServerGuild.Instance.MyGuildInfo.guildMaxExp;
            }
        }

        this.mUnionName.text = ServerGuild.Instance.MyGuildInfo.guildName;
        this.mUnionLevel.text = currentLevel.ToString();
        this.mUnionIcon.text = currentLevel.ToString();
        // Shows the current member cap and the gold cost of the next level.
        this.mMemberNum.text = ServerGuild.Instance.MyGuildInfo.guildNumMax.ToString();
        this.mMoney.text = ServerGuild.Instance.MyGuildInfo.levelupGold.ToString();
        
    }
}
