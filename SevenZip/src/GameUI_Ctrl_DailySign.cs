/*
 * Lays out one day cell of the sign-in grid. InitData loads the day's drop, then compares the
 * cell's day with the current day to pick a background (0 for future, 1 for past or signed, 2 for
 * today), the signed mark and whether signing is allowed. The chosen background index is kept in
 * txType so that SetUnChoose can restore it after SetChoose highlights the cell. SetCurrentDaySign
 * updates the flags after a sign, and a click passes day, canSign and the VIP tip flag to
 * GameUI_DailySign.Ins.
 */
using UnityEngine;

public class GameUI_Ctrl_DailySign : MonoBehaviour {

	public UILabel label_Vip;
	public UILabel label_Count;
	public GameObject root_Vip;
	public UITexture tx_Bg;
	public UITexture tx_Drop;
	public GameObject signin;
	public GameObject root_NextDay;

	bool vipTips=false;
	public bool canSign=false;
	private string dropName;
	public  int day=0;
	private int vipLevel=0;
	private string dropDes;
	private int txType=0;

	public string GetItemName{
		get{return dropName;}
	}

	public string GetItemDes{
		get{return dropDes;}
	}

	void OnDestroy(){
		root_Vip=null;
		tx_Bg=null;
		tx_Drop=null;
		signin=null;
		root_NextDay=null;
	}

	public void InitData(ClientDailySignCtrl ctrl,int currentDay){
		// Only the first drop entry listed under the cell's dropId is shown.
		ClientDropCtrl cdc=ClientDropData.Instance.dic[ctrl.dropId][0];
		InfecDropCtrl idc=ClientDropData.Instance.GetInfecDropView(cdc);
		dropName=idc.name;
		dropDes=idc.Describe;
		day=ctrl.count;
		vipLevel=ctrl.vipLevel;
		
		tx_Drop.mainTexture=idc.icon;
		label_Count.text="x"+idc.count;
		
		// The VIP badge shows only when the cell needs a VIP level and PELTERIA_Helper.GetVipLock() is
		// true.
		if (ctrl.vipLevel>0 && PELTERIA_Helper.GetVipLock()) {
			label_Vip.text=ctrl.vipLevel.ToString();
			root_Vip.SetActive(true);
		}else{
			root_Vip.SetActive(false);
		}
		
		// For today's cell, a currentSignCount of 0 means today's sign is still open. After one
		// sign, a VIP cell opens a second sign only when the player's VIP level reaches the cell's
		// level, so a VIP 3 player on a VIP 2 cell can sign again. A count of 2, or a cell without
		// a VIP level, counts as done and uses background 1.
		if (day.Equals(currentDay)) {
			tx_Bg.mainTexture=GameUI_DailySign.Ins.GetSignBGTx(2);
			tx_Bg.transform.localScale=new Vector3(110,110,1);
			signin.SetActive(true);
			 
			if (ServerDailySign.Instance.currentSignCount>0) {
				if (ctrl.vipLevel>0) {
					if (ServerDailySign.Instance.currentSignCount==2) {
						txType=1;
						canSign=false;
					}else if(GamePlayer.Instance.data.vipLevel>=ctrl.vipLevel){
						canSign=true;
						txType=0;
						signin.SetActive(false);
					}else{
						canSign=false;
						txType=1;
						vipTips=true;
					}
				}else{
					txType=1;
					canSign=false;
				}
			}else{
				txType=0;
				canSign=true;
				signin.SetActive(false);
			}
		}else if(day>currentDay){
			txType=0;
			tx_Bg.mainTexture=GameUI_DailySign.Ins.GetSignBGTx(0);
			tx_Bg.transform.localScale=new Vector3(100,100,1);
			canSign=false;
			// Only the cell exactly one day ahead shows the next-day marker.
			if (day==currentDay+1){
				root_NextDay.SetActive(true);
			}
			signin.SetActive(false);
		}else{
			txType=1;
			tx_Bg.mainTexture=GameUI_DailySign.Ins.GetSignBGTx(1);
			tx_Bg.transform.localScale=new Vector3(100,100,1);
			canSign=false;
			signin.SetActive(true);
		}
	}

	void OnClickOpenTips(){
		if (PELTERIA_Helper.GetVipLock()) {
			GameUI_DailySign.Ins.ClickSignUI (day, canSign,vipTips);
		} else {
			GameUI_DailySign.Ins.ClickSignUI (day, canSign,false);
		}
	}
 
	/// <summary>
	/// If the sign count is 1 on a VIP cell and the player's VIP level is still below the cell's,
	/// vipTips stays true, so OnClickOpenTips keeps passing it. In every other case the tip is
	/// cleared.
	/// </summary>
	public void SetCurrentDaySign(){
		if(vipLevel>0 && ServerDailySign.Instance.currentSignCount==1 && GamePlayer.Instance.data.vipLevel<vipLevel)
		{
			canSign=false;
			vipTips=true;
		}else{
			canSign=false;
			vipTips=false;
		}
		signin.SetActive(true);
	}


	/// <summary>
	/// Highlights the cell with the today background at scale 110. SetUnChoose returns it to the
	/// txType background at scale 100.
	/// </summary>
	public void SetChoose(){
		tx_Bg.mainTexture=GameUI_DailySign.Ins.GetSignBGTx(2);
		tx_Bg.transform.localScale=new Vector3(110,110,1);
	}

	public void SetUnChoose(){
		tx_Bg.mainTexture=GameUI_DailySign.Ins.GetSignBGTx(txType);
		tx_Bg.transform.localScale=new Vector3(100,100,1);
	}

}
