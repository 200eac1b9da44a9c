/*
 * Fills an email detail panel from GameEmail data for one email id, growing the background to fit
 * the text and listing up to list_DropIcon.Count attached drops. Emails without drops are marked
 * read as soon as they are shown. Emails with drops show Button_Get and are marked read only
 * through ClickGetDrop, which also closes the panel. CloseUI destroys the whole panel, then frees
 * unused assets and forces a collection.
 */
using UnityEngine;
using System.Collections.Generic;


public class EmailPanel_UI : MonoBehaviour 
{
    public static EmailPanel_UI instance;
    
    public GameObject root;
    public GameObject bottomRoot;

    public UISprite bg;
    public UILabel email_Title;
    public UILabel email_Text;
    
    public GameObject prefab_Label;
    public GameObject ContentLabelRoot;

    public List<UITexture> list_DropIcon;
    public List<UILabel> list_DropValue;
    public List<UITexture> list_DropBg;

    public GameObject Button_Get;
    public GameObject Button_Delete;

    void Awake()
    {
        instance = this;
    }
	
	public void CloseUI()
	{
        Destroy(this.gameObject);
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

    private string emailId = string.Empty;
    private string DropId = string.Empty;
    private string id = string.Empty;
    public void InitDate(string EmailId)
    {
        // Reset to the base layout first, so the height offset below is not stacked on a previous
        // call's offset when InitDate runs again.
        bg.transform.localScale = new Vector3(475,260,0F);
        bottomRoot.transform.localPosition = Vector3.zero;
        for (int i = 0; i < list_DropIcon.Count; i++)
        {
            list_DropIcon[i].transform.parent.gameObject.SetActive(false);
        }

        this.emailId = EmailId;
        GameEmailCtrl model = GameEmail.Instance.dic_EmailData[emailId];
        email_Title.text = model.titleText;
        email_Text.text = model.contentText;
        // Growth is the label height beyond one line, in local units. For example, relativeSize.y
        // 3 with scale y 20 gives (3-1)*20 = 40, so the bottom moves down 40 and the background
        // height goes from 260 to 300.
        Vector3  offsize = new Vector3(0,(email_Text.relativeSize.y -1 ) * email_Text.transform.localScale.y,0);
        bottomRoot.transform.localPosition -= offsize;
        bg.transform.localScale += offsize;
        
        if (!model.dropId.Equals(string.Empty))
        {
			string id = model.dropId;
			ClientDropCtrl[] model_Drops= null;
			// These ids carry two comma-separated numbers starting one character after the prefix.
			// For example, "buchang_100,20" yields 100 gold and 20 honor points; a missing or
			// non-numeric part makes int.Parse throw.
			if(id.StartsWith("buchang"))
			{
				model_Drops = new ClientDropCtrl[2];
				string subId = id.Substring(8);
				string[] strList = subId.Split(',');
				ClientDropCtrl model1 = new ClientDropCtrl();
				model1.type = ((int)DropType.GOLD).ToString();
				model1.count = int.Parse(strList[0]);
				ClientDropCtrl model2 = new ClientDropCtrl();
				model2.type = ((int)DropType.HONORPOINT).ToString();
				model2.count = int.Parse(strList[1]);
				model_Drops[0] = model1;
				model_Drops[1] = model2;
			}
			else
			{
           		model_Drops = ClientDropData.Instance.dic[model.dropId];
    		}
            for (int i = 0; i < model_Drops.Length; i++)
            {
                // Drops beyond the number of slots are not shown.
                if (i >= list_DropIcon.Count)
                {
                    break;
                }
                InfecDropCtrl InfecDrop = ClientDropData.Instance.GetInfecDropView(model_Drops[i]);
                list_DropIcon[i].mainTexture = InfecDrop.icon;
                // Without a quality icon the frame object is hidden rather than left empty.
                if(InfecDrop.qualityIcon == null)
                {
                    list_DropBg[i].gameObject.SetActive(false);
                }
                else
                    list_DropBg[i].mainTexture = InfecDrop.qualityIcon;

                list_DropValue[i].text = InfecDrop.name + "x" + InfecDrop.count;
                // Card frames are 86 wide at depth -1, skill frames 96 at depth -3, and all others
                // 96 at depth -1.
                if (InfecDrop.type == DropType.CARD)
                {
                    list_DropBg[i].transform.localScale = new Vector3(86, 86, 1);
                    list_DropBg[i].transform.localPosition = new Vector3(0, 0, -1);
                }
                else if (InfecDrop.type == DropType.SKILL)
                {
                    list_DropBg[i].transform.localScale = new Vector3(96, 96, 1);
                    list_DropBg[i].transform.localPosition = new Vector3(0, 0, -3);
                }
                else
                {
                    list_DropBg[i].transform.localScale = new Vector3(96, 96, 1);
                    list_DropBg[i].transform.localPosition = new Vector3(0, 0, -1);
                }

                list_DropIcon[i].transform.parent.gameObject.SetActive(true);
            }
            Button_Get.SetActive(true);
        }
        else
        {
            Button_Get.SetActive(false);
            ServerEmail.Instance.EmailRead(emailId);
        }


    }

    public void ClickGetDrop()
    {
        ServerEmail.Instance.EmailRead(emailId);
        CloseUI();
    }
}
