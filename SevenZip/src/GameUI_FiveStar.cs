/*
 * Five-star rating reward page. Init fills the reward slots and shows the go-to-URL button, plus
 * the claimed badge if FiveStarState is set. Opening the URL arms isGoUrl; when the app resumes
 * with no award claimed, the claim button replaces the URL button. A successful claim callback
 * shows the claimed badge and the item-gain display.
 */
using UnityEngine;
using System.Collections.Generic;
			
public class GameUI_FiveStar : GameUI
{
	public GameObject btn_GetAward;
	public GameObject btn_GoUrl;
	public GameObject bg_IsGet;
	private bool isGoUrl;
	
	public UITexture[] tx_Drop;
	public UILabel[] tx_Name;
	
	private bool awardState;
	
	private string dropId = "WuXingPingJia";
	
	private void Awake ()
	{
        InitCallBack();
		Init();
	}

    private void OnDestroy()
    {
        UnitCallBack();
    }
	
	public override void CloseUI(GameUIType type)
	{				
        Destroy(gameObject);
	}

    public override void InitCallBack()
    {
        ServerFacebookShare.Instance.getFiveStarAwardOKCallBack += HandlegetFiveStarAwardOKCallBack;
    }

    public override void UnitCallBack()
    {
        ServerFacebookShare.Instance.getFiveStarAwardOKCallBack -= HandlegetFiveStarAwardOKCallBack;
    }

	public override void Init() {
		// Hides every slot first so slots beyond the reward count stay hidden.
		for(int i = 0 ; i < tx_Drop.Length ; i++){
			tx_Drop[i].transform.parent.gameObject.SetActive(false);
		}
		ClientDropCtrl[] dropData = ClientDropData.Instance.dic[dropId];
		// tx_Drop and tx_Name need at least as many entries as the drop list, or indexing fails.
		for(int i = 0 ; i < dropData.Length ; i++){
			InfecDropCtrl view = ClientDropData.Instance.GetInfecDropView(dropData[i]);
			
			tx_Drop[i].mainTexture = view.icon;
			// Label is name, "x", count: name "Gold" with count 5 gives "Goldx5".
			tx_Name[i].text = view.name + "x" + view.count.ToString();
			tx_Drop[i].transform.parent.gameObject.SetActive(true);
		}
		
		btn_GoUrl.SetActive(true);
		btn_GetAward.SetActive(false);
		
		bg_IsGet.SetActive(false);
		
		// A claimed award only adds the badge; the URL button stays visible.
		awardState = ServerFacebookShare.Instance.FiveStarState;
		
		if(awardState){
			bg_IsGet.SetActive(true);
		}
		
	}

    /// <summary>
    /// 领取奖励成功
    /// </summary>
    /// <param name="ctrl"></param>
    private void HandlegetFiveStarAwardOKCallBack(List<GetItemCtrl> ctrl)
    {	
		// Re-reads the server state so OnApplicationPause stops offering the claim button
		// afterwards.
		awardState = ServerFacebookShare.Instance.FiveStarState;
		bg_IsGet.SetActive(true);
		btn_GoUrl.SetActive(true);
		btn_GetAward.SetActive(false);
		
        GameUI_MainManager.uiManager.OpenGetItem(ctrl, this.transform);
    }

	/// <summary>
	/// CloseUI destroys this page, then the surrounding activity window is closed too if one
	/// exists.
	/// </summary>
	void ClickClose(){
        CloseUI(GameUIType.NONE);
		if(GameUI_TotalHuoDong.Ins != null){
        	GameUI_TotalHuoDong.Ins.Close();
		}
	}

	void ClickGetAward(){
		ServerFacebookShare.Instance.GetFiveStarAward();
	}
	
	/// <summary>
	/// isGoUrl is set even when APPURL is null, and blocks further clicks until a resume resets it.
	/// </summary>
	void ClickOpenUrl(){
		if(isGoUrl){
			return;
		}
		isGoUrl = true;
		if(ServerFacebookShare.Instance.APPURL != null){
			Debug.Log("APPURL:" + ServerFacebookShare.Instance.APPURL);
			Application.OpenURL(ServerFacebookShare.Instance.APPURL);
		}
	}
	
	/// <summary>
	/// Fires on resume (isPause false) only after the URL was opened and while unclaimed; it resets
	/// isGoUrl and offers the claim button.
	/// </summary>
	void OnApplicationPause(bool isPause){
		if(isGoUrl == true && isPause == false && !awardState){
			isGoUrl = false;
			btn_GoUrl.SetActive(false);
			btn_GetAward.SetActive(true);
		}
	}
}
