/*
 * Reopens this holder's UI after an infection fight ends or after the invite-friend panel is
 * answered. Each reopen first closes all other UI and, except after a win, sets
 * GameUI_GameGodAttack.MessageId from GameInfect. OpenTrigger and HitLose are read-once flags.
 */
using UnityEngine;

public class GameUI_Con_GodMain : GameUIConbase
{
    public static GameUI_Con_GodMain Ins;

    /// <summary>
    /// Reading returns true once and clears the flag, and later reads return false until it is set
    /// again.
    /// </summary>
    public  bool OpenTrigger
    {
        get
        {
            if (openTrigger)
            {
                openTrigger = false;
                return true;
            }
            else
            {
                return openTrigger;
            }
        }
        set
        {
            openTrigger = value;
        }
    }
    public bool HitLose
    {
        get
        {
            if (hitLose)
            {
                hitLose = false;
                return true;
            }
            else
            {
                return hitLose;
            }
        }
        set
        {
            hitLose = value;
        }
    }
    /// <summary>
    /// Backing fields for the read-once properties, which the methods below set directly.
    /// </summary>
    bool openTrigger = false;
    bool hitLose = false;
    void Awake()
    {
        Ins = this;
    }
    public bool OpenMonsterList = false;
    public GameUI_GodResult resultPanel;

    public GameObject inviteFriendPanel;
    public void OpenInfectHitOverUI()
    {
        if (GameInfect.Instance.GetIsWin)
        {
            GameUI_MainManager.CloseAllUI();
            // A win also sets OpenMonsterList and leaves the message id unchanged.
            this.OpenMonsterList = true;
            hitLose = true;
            Ins.InstanceUIObj();
        }
        else
        {
            hitLose = true;
            GameUI_MainManager.CloseAllUI();
            GameUI_GameGodAttack.MessageId = GameInfect.Instance.HitMessageId;
            Ins.InstanceUIObj();
        }
    }

    public void OpenInfectInviterFriendUI()
    {
        inviteFriendPanel.SetActive(true);
    }

    public void ClickInviterFriendOK()
    {
        inviteFriendPanel.SetActive(false);
        // OK and Cancel differ only in this send, and both then set openTrigger and reopen.
        GameInfect.Instance.SendFriendThisMessageId();
        openTrigger = true;
        GameUI_MainManager.CloseAllUI();
        GameUI_GameGodAttack.MessageId = GameInfect.Instance.HitMessageId;
        Ins.InstanceUIObj();
    }
    public void ClickInviterFriendCancal()
    {
        inviteFriendPanel.SetActive(false);
        openTrigger = true;
        GameUI_MainManager.CloseAllUI();
        GameUI_GameGodAttack.MessageId = GameInfect.Instance.HitMessageId;
        Ins.InstanceUIObj();
    }
}
