/*
 * Shows the outcome of a medal grab fight and lets the player flip one reward card. Init reads the
 * player, the enemy picked by tempClickIndex and the fight result, then shows the success or
 * failure parts and whether a chip was won. Clicking a card sets its material texture from the
 * first server drop, or gold when there is none, and turns it 180 degrees. When that tween ends,
 * CheckResultData puts a gold entry into an empty drop list, shows the drops and updates the coin
 * label. GrabAgain repeats the grab against the same enemy and chip.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 奖章抢夺结果UI控制
/// </summary>
public class GameUI_Ctrl_GrabResult : MonoBehaviour {

    public static GameUI_Ctrl_GrabResult Ins;

    public UITexture medalChipIconTex;
    public GameObject successTitleObj;
    public GameObject failureTitleObj;
    public GameObject successObj;
    public GameObject failureObj;
    public GameObject cardObj;
    public UILabel myNameLabel;
    public UILabel otherNameLabel;
    public UILabel myLevelLabel;
    public UILabel otherLevelLabel;
    public UILabel coinLabel;
    public UILabel expLabel;
    public UILabel jingliLabel;
    public UILabel medalChipCountLabel;
    public Material[] cardMaterials;
    public TweenScale[] cardScales;
    public TweenRotation[] rotations;
    public BoxCollider cardCollider;

	// Use this for initialization
    void Awake()
    {
        // Set on Awake, so the most recently awakened instance is the one reachable.
        Ins = this;
    }
    /// <summary>
    /// Nulls medalChipIconTex and the card material slots, so Init and ClickACard must not run
    /// after it.
    /// </summary>
    public void Release()
    {
        medalChipIconTex.material = null;
        medalChipIconTex = null;
        for (int i = 0; i < cardMaterials.Length; i++)
        {
            cardMaterials[i].mainTexture = null;
            cardMaterials[i] = null;
        }
    }
    
    /// <summary>
    /// 对结果UI界面初始化
    /// </summary>
	public void Init()
    {
        myNameLabel.text = GamePlayer.Instance.data.playerName;
        myLevelLabel.text = GamePlayer.Instance.data.playerLevel.ToString();
        otherNameLabel.text = GameMedal.Instance.tempEnemyArray[GameMedal.Instance.tempClickIndex].name;
        otherLevelLabel.text = GameMedal.Instance.tempEnemyArray[GameMedal.Instance.tempClickIndex].level.ToString();
        if ( HxSingleton<FightResultManager>.Ins.isSuccess)
        {
            successTitleObj.SetActive(true);
            failureTitleObj.SetActive(false);
            // cardCollider starts off here, and ClickACard turns it on.
            cardCollider.enabled = false;
            cardObj.SetActive(true);
            
            if (GameMedal.Instance.hasGrabbedChip)
            {
                successObj.SetActive(true);
                failureObj.SetActive(false);
                // The chip id is read as medal and rarity separated by an underscore. For example,
                // "12_3" loads icon "ic12_2", one below the rarity number.
                int medalChipRarity = int.Parse(GameMedal.Instance.tempClickChipId.Split('_')[1]);
                string medalChipIconString = "ic" + GameMedal.Instance.tempClickChipId.Split('_')[0] + "_" + (medalChipRarity - 1);
                medalChipIconTex.mainTexture = HxSingleton<HxIO>.Ins.LoadMedal(medalChipIconString, false);
                // A successful grab always shows exactly one chip.
                medalChipCountLabel.text = "X" + 1;
            }
            else
            {
                successObj.SetActive(false);
                failureObj.SetActive(true);
            }

        }
        else
        {
            successTitleObj.SetActive(false);
            failureTitleObj.SetActive(true);
            successObj.SetActive(false);
            failureObj.SetActive(true);
            cardObj.SetActive(false);
        }
        // The stamina cost and coin text are fixed here; coinLabel is rewritten with the real coin
        // amount once the card flip finishes.
        jingliLabel.text = "-1";
        coinLabel.text = "+0";
        expLabel.text = "+" + ServerMedal.Instance.tempAddExp;
    }

    /// <summary>
    /// 单击卡牌时，播放动画以及直接显示抢夺奖励物品
    /// </summary>
    /// <param name="obj"></param>
	public void ClickACard(GameObject obj)
    {
        cardCollider.enabled = true;
        // The card index is the fifth character of the clicked object's name, so "Card2" gives 2.
        // Only one digit is read, so at most ten cards can be told apart.
        int index = int.Parse(obj.name.Substring(4, 1));
        // The loop acts only on rotations[index]; an index outside rotations leaves every card
        // unchanged.
        for (int i = 0; i < rotations.Length; i++)
        {
            if (i == index)
            {
                // With no server drops the flipped card shows a gold texture; otherwise only the
                // first drop is shown.
                if (ServerMedal.Instance.tempDropList == null || ServerMedal.Instance.tempDropList.Count == 0)
                {
                    cardMaterials[i].mainTexture = GameTools.GetDropTexture(DropType.GOLD, string.Empty);
                }
                else
                {
                    GameDropCtrl drop = ServerMedal.Instance.tempDropList[0];
                    cardMaterials[i].mainTexture = GameTools.GetDropTexture(drop.type, drop.id);
                }
                rotations[i].transform.eulerAngles = new Vector3(0, 0, 0);
                rotations[i].from = new Vector3(0, 0, 0);
                rotations[i].to = new Vector3(0, 180, 0);
                rotations[i].enabled = true;
                // Removing before adding keeps a single OnPlayFinished subscription even when the
                // same card is clicked again.
                rotations[i].onFinished -= OnPlayFinished;
                rotations[i].onFinished += OnPlayFinished;
                // Reset before Play restarts the turn from 0 to 180 degrees each time.
                rotations[i].Reset();
                rotations[i].Play(true);
                break;
            }
        }
        
    }
    /// <summary>
    /// 动画播放结束，直接显示抢夺奖励
    /// </summary>
    /// <param name="myTween"></param>
    public void OnPlayFinished(UITweener myTween)
    {
        CheckResultData();
        // After the rewards are shown, every card scale tween is disabled so it stops animating.
        foreach (TweenScale sc in cardScales)
        {
            sc.enabled = false;
        }
    }
    /// <summary>
    /// 单纯计算掉落显示列表结果
    /// </summary>
    public void CheckResultData()
    {
        // The gold drop carries tempAddCoin and is used only if the server list is null or empty;
        // a list that already has items is shown unchanged.
        GameDropCtrl drop = new GameDropCtrl();
        drop.count = ServerMedal.Instance.tempAddCoin;
        drop.type = DropType.GOLD;
        if (ServerMedal.Instance.tempDropList == null || ServerMedal.Instance.tempDropList.Count == 0) 
        {
            if (ServerMedal.Instance.tempDropList == null)
            {
                // The new list is stored back on ServerMedal, so a later call finds one gold entry
                // and adds no second one.
                ServerMedal.Instance.tempDropList = new List<GameDropCtrl>();
            }
            ServerMedal.Instance.tempDropList.Add(drop);
        }
        GameTools.ShowDrops(ServerMedal.Instance.tempDropList, transform);
        coinLabel.text = ServerMedal.Instance.tempAddCoin.ToString();
    }
    /// <summary>
    /// 关闭结果界面
    /// </summary>
	public void ClickClose()
    {
        HxSingleton<FightResultManager>.Ins.types = FightType.None;
        gameObject.SetActive(false);
    }
   /// <summary>
   /// 再次抢夺，与奖章抢夺界面再次抢夺逻辑一致，详细查看该脚本
   /// </summary>
    public void GrabAgain()
    {
        // This is the same stamina check as the grab list: with no stamina, the bread fast-buy
        // panel opens instead.
        if (GamePlayer.Instance.data.sp <= 0)
        {
            GameUI_Con_Other_FastBuy.type = ItemUseType.Bread;
            GameUI_Con_Other_FastBuy.Ins.InstanceUIObj();
            return;
        }
        // Reuses the stored chip id and the enemy at tempClickIndex, so the grab targets the same
        // enemy as before.
        GameUI_Medal.Ins.GrabMedal(GameMedal.Instance.tempClickChipId, GameMedal.Instance.tempEnemyArray[GameMedal.Instance.tempClickIndex].roleId);
    }
}
