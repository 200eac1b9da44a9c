/*
 * Displays one target in the medal grab list and starts a grab against it when clicked.
 */
using UnityEngine;

/// <summary>
/// 抢夺奖章中的单个抢夺目标对象的展示
/// </summary>
public class GameUI_Ctrl_GrabItem : MonoBehaviour {

    public UILabel nameLabel;
    public UILabel levelLabel;
    public UITexture[] iconTexs;
    public UISprite[] iconBgSprites;

    public string medalId;//奖章对应Id
    public int chipIndex;//奖章碎片Id
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Drops the texture and widget references held in the arrays, leaving every slot null, so call
    /// this only at teardown.
    /// </summary>
    public void Release()
    {
        for (int i = 0; i < iconTexs.Length; i++)
        {
            iconTexs[i].mainTexture = null;
            iconTexs[i] = null;
        }
        for (int i = 0; i < iconBgSprites.Length; i++)
        {
            iconBgSprites[i] = null;
        }
    }

    public void Grab(GameObject obj)
    {
        // With no stamina left, opens the fast-buy panel for bread instead of grabbing.
        if (GamePlayer.Instance.data.sp <= 0)
        {
            GameUI_Con_Other_FastBuy.type = ItemUseType.Bread;
            GameUI_Con_Other_FastBuy.Ins.InstanceUIObj();
            return;
        }
        // The target index is the first character of the clicked object's name, so names must
        // start with one digit. For example, "2Btn" picks tempEnemyArray[2].
        int index = int.Parse(obj.name.Substring(0, 1));
        ServerMedalEnemy enemy = GameMedal.Instance.tempEnemyArray[index];
        // Stores the clicked index so the result screen can later show this enemy's name and
        // level.
        GameMedal.Instance.tempClickIndex = index;
        GameUI_Medal.Ins.GrabMedal(GameMedal.Instance.tempClickChipId, enemy.roleId);
    }
}
