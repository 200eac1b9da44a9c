/*
 * Facebook share reward page. Awake subscribes to the award callback and runs Init. Init lays out
 * one icon per reward entry, sets the share, claim and claimed controls from ServerFacebookShare,
 * and starts polling for the captured screenshot. Claiming goes through
 * ServerFacebookShare.GetShareAward; its callback shows the items and switches to the claimed
 * state. OnDestroy removes the subscription.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
			
public class GameUI_FBShare : GameUI
{
	public GameObject prefab_Drop;
	public GameObject btn_GetAward;
	public GameObject btn_Share;
	public GameObject bg_YiLingQu;
	public UITexture Tx_Share;
	public UIInput input_Context;

	private bool wasGetAward;
	
	private bool canGet;
		
	/// <summary>
	/// Key into ClientDropData for the reward list shown on this page.
	/// </summary>
	private string ShareDropId = "FenXiangDaLiBao";

	private Vector3 dropDes = new Vector3(90, 0, 0);

	/// <summary>
	/// Subscribes before Init so the award callback is hooked as soon as the page exists.
	/// </summary>
	private void Awake ()
	{
        InitCallBack();
		Init();
		input_Context.defaultText = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_318);
	}

    private void OnDestroy()
    {
        UnitCallBack();
    }

    public override void InitCallBack()
    {
        ServerFacebookShare.Instance.getShareAwardOKCallBack += HandlegetShareAwardOKCallBack;
    }
	
	    private void HandleshareImageOKCallBack(bool result)
    {
        GameUI_NetingEx.Ins.HideNetingUI();
        if (result)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_319));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
        else
        {
			GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "Sharing failed");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
		if(ServerFacebookShare.Instance.ShareState){
			return;
		}

		btn_GetAward.SetActive(true);
		btn_Share.SetActive(false);
		ServerFacebookShare.Instance.wasShare = true;
    }

    public override void UnitCallBack()
    {
        ServerFacebookShare.Instance.getShareAwardOKCallBack -= HandlegetShareAwardOKCallBack;
    }

    /// <summary>
    /// 领取奖励成功
    /// </summary>
    /// <param name="ctrl"></param>
    private void HandlegetShareAwardOKCallBack(List<GetItemCtrl> ctrl)
    {
        #region 播动画
        // Plays the item-gain display under this page's transform before the buttons change.
        GameUI_MainManager.uiManager.OpenGetItem(ctrl, this.transform);

        #endregion

        
		// After claiming, the claimed badge shows, the claim button hides and the share button
		// becomes available again.
		bg_YiLingQu.SetActive(true);
		btn_Share.SetActive(true);
		btn_GetAward.SetActive(false);
    }

	public override void Init() {

		ClientDropCtrl[] dropData = ClientDropData.Instance.dic[ShareDropId];

		// Each reward entry becomes an active copy of prefab_Drop under the prefab's own parent;
		// the prefab itself stays as the template.
		for(int i = 0 ; i < dropData.Length ; i++){
			InfecDropCtrl view = ClientDropData.Instance.GetInfecDropView(dropData[i]);

			GameObject obj = GameObject.Instantiate(prefab_Drop) as GameObject;
			obj.transform.parent = prefab_Drop.transform.parent;
			// Two-column grid, 120 units apart: i=0 at (0,0), i=1 at (120,0), i=2 at (0,-120), i=3
			// at (120,-120).
			obj.transform.localPosition = new Vector3(120 * (i%2) , -120 * (i/2) , 0);
			obj.transform.localRotation = Quaternion.identity;
			obj.SetActive(true);
			obj.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = view.icon;
		}

		// Default is share visible. Already claimed shows the badge; otherwise an earlier share
		// swaps the share button for the claim button.
		wasGetAward = ServerFacebookShare.Instance.ShareState;
		btn_GetAward.SetActive(false);
		btn_Share.SetActive(true);
		bg_YiLingQu.SetActive(false);
		
		if(wasGetAward){
			bg_YiLingQu.SetActive(true);
		}
		else{
			if(ServerFacebookShare.Instance.wasShare){
				btn_GetAward.SetActive(true);
				btn_Share.SetActive(false);
			}
		}

		StartCoroutine(LoadTexture());
		
	}
	
	IEnumerator LoadTexture(){
		// Polls every 0.1 s until GameUI_Con_FBShare holds a captured texture, then shows it; it
		// never stops waiting if none arrives.
		while(GameUI_Con_FBShare.Ins.captrueTex == null){
			yield return new WaitForSeconds(0.1f);
		}
		Tx_Share.mainTexture =GameUI_Con_FBShare.Ins.captrueTex;
	}

	void ClickShare(){
		GameUI_NetingEx.Ins.AppearNetingUI();
	}

	void ClickGetAward(){
		ServerFacebookShare.Instance.GetShareAward();
	}
		
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the ClearTx call below still runs.
	/// </summary>
	void ClickClose(){
		Destroy(this.gameObject);
		if(GameUI_Con_FBShare.Ins != null){
			GameUI_Con_FBShare.Ins.ClearTx();
		}
	}
	
}
