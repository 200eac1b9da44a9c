/*
 * Controls one row in the rank reward and exchange screen. GameUI_Ctrl_ExchangeManager fills the
 * labels and fields from config and server data. This component's click handlers then pass the
 * request on to GameRank, or show a notice when it cannot be done.
 */
using UnityEngine;

public class GameUI_Ctrl_ExchangeItem : MonoBehaviour {
	public GameObject getObj;
	public GameObject bgBlackSpriteObj;
	public UITexture iconTex;
    public UILabel nameLabel;
    public UILabel descLabel;
	public UILabel infoLabel;
	public int exchangeCount = 0;

	/// <summary>
	/// The rank key for the reward request; it is read only when ifCanAward is true.
	/// </summary>
	public int getAwardLevel = 0;
	public bool ifCanAward = false;

    /// <summary>
    /// The exchange entry this row offers, set by the manager; Exchange reads its score cost and
    /// drop id.
    /// </summary>
    public RankExchangeCtrl data;

    public GameUI_Ctrl_Icon iconCtrl;

    public int index = 0;
	
	void Start () {
	
	}
	public void Release(){
		iconTex = null;
		getObj = null;
		bgBlackSpriteObj = null;
	}
	
	void Update () {
	
	}

	public void GetReward(){
		// Asks GameRank for the award only when the manager has marked the row as claimable;
		// otherwise a notice is shown.
		if (ifCanAward) {
			GameRank.Instance.GetRankAward(getAwardLevel);
		} else {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_134));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
		}  
	}
    public void Exchange(GameObject obj)
    {
        
        string tempName = obj.transform.parent.gameObject.name;
       
        int exchangeIndex = int.Parse(tempName.Substring(tempName.Length - 1, 1));
       
        bool value = false;
      
        // The exchange request goes out only when the player's points reach the entry's cost. With
        // 80 points and a cost of 100, nothing is sent and the shortage notice is shown.
        if (GameRank.Instance.ownerScores >= data.score) 
        {
            GameRank.Instance.ExchangeNew(1, data.dropId);
        }
        else
        {
            value = true;
        }


        if (value)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_135));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }
}
