/*
 * Fills the medal grab screen from GameMedal.Instance: up to items.Length enemy entries, each with
 * its card icons, plus the level, name image, icon and description of the clicked medal. The
 * static instance is set in Awake so other code can reach the panel. Init reads tempEnemyArray and
 * tempClickMedal, so both must be set before it runs. RefreshItems only requests a new enemy list
 * for the current chip id.
 */
using UnityEngine;

/// <summary>
/// 抢夺奖章UI控制
/// </summary>
public class GameUI_Ctrl_GrabManager : MonoBehaviour {

    public static GameUI_Ctrl_GrabManager instance;
    public GameUI_Ctrl_GrabItem[] items;
    public UILabel levelLabel;
    public UILabel descLabel;
    public UITexture iconTex;
    public UITexture nameTex;

    public int medalFragmentIndex;
    public string medalId;
	// Use this for initialization
    void Awake()
    {
        // A later Awake overwrites this, so only the most recently awakened panel is reachable.
        instance = this;
    }
    /// <summary>
    /// Call this only at teardown: it nulls nameTex and iconTex, which Init uses.
    /// </summary>
    public void Release()
    {
        iconTex.mainTexture = null;
        iconTex = null;
        nameTex.mainTexture = null;
        nameTex = null;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].Release();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 初始化界面
    /// </summary>
    public void Init()
    {
        GameUI_Medal.Ins.btMsg.target = gameObject;
        for (int i = 0; i < items.Length; i++)
        {
            GameUI_Ctrl_GrabItem item = items[i];
            // Entries beyond the enemies received are hidden, and all entries are hidden when the
            // array is null. For example, 2 enemies and 5 items shows items 0 and 1.
            if (GameMedal.Instance.tempEnemyArray != null && i < GameMedal.Instance.tempEnemyArray.Length)
            {
                item.gameObject.SetActive(true);
                ServerMedalEnemy enemyData = GameMedal.Instance.tempEnemyArray[i];
                item.nameLabel.text = enemyData.name;
                item.levelLabel.text = "LV." + enemyData.level;
                // Both iconBgSprites and iconTexs are indexed by j, so iconTexs needs at least as
                // many entries as iconBgSprites.
                for (int j = 0; j < item.iconBgSprites.Length; j++)
                {

                    // Card slots past the enemy's card count are hidden; a shown slot's background
                    // sprite is "Quality_" followed by the card quality.
                    if (j < enemyData.cardIds.Length)
                    {
                        item.iconBgSprites[j].gameObject.SetActive(true);
                        item.iconTexs[j].gameObject.SetActive(true);
                        ClientCardCtrl ctrl = ClientCardData.Instance.GetClientCardCtrl(enemyData.cardIds[j]);
                        item.iconTexs[j].mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ctrl.icon);
                        item.iconBgSprites[j].spriteName = "Quality_" + ctrl.quality;
                    }
                    else
                    {
                        item.iconBgSprites[j].gameObject.SetActive(false);
                        item.iconTexs[j].gameObject.SetActive(false);
                    }
                    
                }
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
        levelLabel.text = "Lv." + GameMedal.Instance.tempClickMedal.level;
        // The name image is loaded as "name" plus the medal id, and the icon from the bare id.
        nameTex.mainTexture = HxSingleton<HxIO>.Ins.LoadMedal("name" + GameMedal.Instance.tempClickMedal.id, false);
        iconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadMedal(GameMedal.Instance.tempClickMedal.id, false);
        descLabel.text = GameMedal.Instance.tempClickMedal.data.desc;
    }

    /// <summary>
    /// 切换奖章碎片Icon时调用，查询被抢夺对象信息
    /// </summary>
    public void RefreshItems()
    {
        // Only requests the enemy list for the current chip id; nothing on this panel is redrawn
        // here.
        GameUI_Medal.Ins.GetMedalList(GameMedal.Instance.tempClickChipId);
    }

    /// <summary>
    /// 关闭该界面
    /// </summary>
    public void ClickClose()
    {
        // Hides this panel before asking the medal screen to show its main panel.
        gameObject.SetActive(false);
        GameUI_Medal.Ins.ShowMainPanel();
    }
}
