/*
 * Shows one mail row with title, send time and content, and switches the read and unread label and
 * icon by the mail state (0 is unread, anything else is read). When the mail has a drop, an
 * attachment icon is placed after the title. Opening the mail marks it read locally, writes state
 * 1 into GameEmail's stored record and asks GameUI_GameEmail.Ins to show it.
 */
using UnityEngine;

public class GameUI_Ctrl_Email : MonoBehaviour {

    public GameObject bg_Read;
    public GameObject bg_Unread;
    public GameObject font_Read;
    public GameObject font_Unread;
    public GameObject sprite_Read;
    public GameObject sprite_Unread;
    public GameObject sprite_Drop;

    public UILabel label_SendTime;
    public UILabel label_Content;
    public UILabel label_Name;

	bool isRead=false;
    string emailId;
    #region 初始化
    public void Init(GameEmailCtrl ctrl)
    {
        if (ctrl.state == 0)
            isRead = false;
        else
            isRead = true;
        label_SendTime.text = ctrl.creatTime;
        label_Content.text =  ctrl.contentText;
        label_Name.text = ctrl.titleText;
        emailId = ctrl.emailId;
        if (!isRead)
        {
            font_Read.SetActive(false);
            font_Unread.SetActive(true);
            sprite_Read.SetActive(false);
            sprite_Unread.SetActive(true);
        }
        else
        {
            font_Read.SetActive(true);
            font_Unread.SetActive(false);
            sprite_Read.SetActive(true);
            sprite_Unread.SetActive(false);
        }
        if (!string.IsNullOrEmpty(ctrl.dropId)) {
            sprite_Drop.SetActive (true);
            // The attachment icon sits 40 units past the end of the title, whose width is its
            // relative width times its x scale. A relative width of 2.5 at scale 20 puts the icon
            // 90 units right of the title's position.
            float w=label_Name.relativeSize.x*label_Name.transform.localScale.x + 40;
            sprite_Drop.transform.localPosition=label_Name.transform.localPosition+new Vector3(w,0,0);
        } else {
            sprite_Drop.SetActive(false);
        }

    }
    #endregion
    #region 打开内容
    public void OpenContentUI()
    {
        if(!isRead){
            isRead=true;
            font_Read.SetActive(true);
            font_Unread.SetActive(false);
            sprite_Read.SetActive(true);
            sprite_Unread.SetActive(false);
            // Only the first open changes the stored state; the detail view opens every time.
            GameEmail.Instance.dic_EmailData[emailId].state=1;
        }
		GameUI_GameEmail.Ins.OpenEmailInfo(emailId);
    }
    #endregion
}
