/*
 * Locks a feature button until the player reaches the open level for the GameUIType on the sibling
 * GameUI_Ctrl_ButtonUIType. Awake, OnEnable and Start each re-read that level and, for non-button
 * (top bar) entries, load the feature icon. Each then calls InitIcon to show or hide the parts.
 * Only Awake subscribes to level-up events, and only when the feature is still locked.
 * LevelUpCallBack reveals the icon once a reported level reaches openLevel.
 */
using UnityEngine;

public class GameUI_Ctrl_BtnOpenState : MonoBehaviour
{
    /// <summary>
    /// openLevel stays 0 when there is no ButtonUIType component, so InitIcon then shows the icon
    /// for any non-negative player level.
    /// </summary>
    private int openLevel;
    public UILabel openLabel;
    public UISprite icon;
    public UITexture iconTexture;
    public BoxCollider collide;
    public UISprite bg;
    public bool beButton;

    /// <summary>
    /// Start repeats Awake's lookup without subscribing.
    /// </summary>
    void Start()
    {
        GameUI_Ctrl_ButtonUIType uiButton = this.gameObject.GetComponent<GameUI_Ctrl_ButtonUIType>();
        if (uiButton != null)
        {
            GameUIType uiType = uiButton.uiType;
            openLevel = ClientLevelUpData.Instance.GetOpenLevel(uiType);
            if (!beButton)//顶部菜单条的解锁进度显示
            {
                string icon_name = ClientLevelUpData.Instance.GetFunIcon(uiType);
                if (iconTexture != null && icon_name != null)
                {
                    iconTexture.mainTexture = HxSingleton<HxIO>.Ins.LoadFunIcon(icon_name);
                }
            }
        }
        InitIcon();
    }

    /// <summary>
    /// OnEnable repeats the same lookup, so the lock state is refreshed every time the object is
    /// shown again.
    /// </summary>
    void OnEnable()
    {
        //重新显示时，才显示等级是否达到
        GameUI_Ctrl_ButtonUIType uiButton = this.gameObject.GetComponent<GameUI_Ctrl_ButtonUIType>();
        if (uiButton != null)
        {
            GameUIType uiType = uiButton.uiType;
            openLevel = ClientLevelUpData.Instance.GetOpenLevel(uiType);
            if (!beButton)
            {
                string icon_name = ClientLevelUpData.Instance.GetFunIcon(uiType);
                if (iconTexture != null && icon_name != null)
                {
                    iconTexture.mainTexture = HxSingleton<HxIO>.Ins.LoadFunIcon(icon_name);
                }
            }
        }
        InitIcon();
    }

    void Awake()
    {
        GameUI_Ctrl_ButtonUIType uiButton = this.gameObject.GetComponent<GameUI_Ctrl_ButtonUIType>();
        if (uiButton != null)
        {
            GameUIType uiType = uiButton.uiType;
            openLevel = ClientLevelUpData.Instance.GetOpenLevel(uiType);
            if (!beButton)
            {
                string icon_name = ClientLevelUpData.Instance.GetFunIcon(uiType);
                if (iconTexture != null && icon_name != null )
                {
                    iconTexture.mainTexture = HxSingleton<HxIO>.Ins.LoadFunIcon(icon_name);
                }
            }
        }
        if (InitIcon())
        {
            //初始化显示成功，不再订阅监听
        }
        else
        {
            // Both the normal and the reset level events call the same handler.
            ServerPlayer.Instance.serverUpdatePlayerLevelCallBack += LevelUpCallBack;
            ServerPlayer.Instance.serverUpdatePlayerLevelForResetCallBack += LevelUpCallBack;
        }
    }

    void LevelUpCallBack(int level)
    {
        if (level >= openLevel)
        {
            ServerPlayer.Instance.serverUpdatePlayerLevelCallBack -= LevelUpCallBack;
            IconAppear();
        }
    }

    /// <summary>
    /// Shows or hides by comparing levels and reports which it did. e.g. openLevel 10 with player
    /// level 12 shows and returns true; level 8 hides and returns false.
    /// </summary>
    bool InitIcon()
    {
        if (openLevel <= GamePlayer.Instance.data.playerLevel)
        {
            IconAppear();
            return true;
        }
        else
        {
            IconHide();
            return false;
        }
    }

    /// <summary>
    /// Each widget is null-checked, so any subset of them may be assigned.
    /// </summary>
    void IconAppear()
    {
        if (iconTexture != null)
        {
            iconTexture.enabled = true;
        }
        if (icon != null)
        {
            icon.enabled = true;
        }
        if (openLabel != null)
        {
            openLabel.enabled = false;
        }
        if (collide != null)
        {
            collide.enabled = true;
        }
        if (bg != null)
        {
            bg.enabled = true;
        }
    }

    void IconHide()
    {
        float val = 114f / 255f;
        if (iconTexture != null)
        {
            iconTexture.enabled = false;
        }
        if (icon != null)
        {
            icon.enabled = false;
        }
        if (openLabel != null)
        {
            openLabel.enabled = false;
        }
        // The unlock hint appears only when beButton is set; top bar entries show no text while
        // locked.
        if (beButton)
        {
            if (openLabel != null)
            {
                openLabel.enabled = true;
                // An openLevel of 999 shows "Coming Soon". Any other level shows the LANG_96 text
                // followed by the number, e.g. 10.
                if (openLevel == 999)
                {
                    openLabel.text = "Coming Soon";
                }
                else
                {
                    openLabel.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_96) + openLevel.ToString();
                }
            }
        }
        if (collide != null)
        {
            collide.enabled = false;
        }
        if (bg != null)
        {
            bg.enabled = false;
        }
    }

}
