/*
 * Shows one email row whose read state drives three star-style indicators.
 */
using UnityEngine;

public class EmailInfo_ChildUI : MonoBehaviour {
	
	public BattleStarCtrl labelRead;
	public BattleStarCtrl bgRead;
	public BattleStarCtrl emailIcon;
	public UILabel emailName;
	public UILabel emailContent;
	public UILabel emailTime;	
	private string id;
	private bool isread = false;
	
	public bool isRead{
		get{
			return isread;
		}
		// Setting true also swaps "False" for "True" in the object's name; setting false leaves
		// the name as it is.
		set{
			isread = value;
			bgRead.SetStar(isread);
			labelRead.SetStar(isread);//是否读取的文字状态
			emailIcon.SetStar(isread);//头像的状态
			if(isread){
				this.gameObject.name = this.gameObject.name.Replace("False","True");
				
			}
			
		}
		
	}
	
	public void ClickOpenEmailInfoPanel(){
	}
	
	
}
