/*
 * Shows one cumulative spending reward. Init writes the target and the progress and picks the
 * normal or hidden button. SetState shows the claimed tag and hides the normal button.
 */
using UnityEngine;

public class GameUI_Ctrl_TotalRecharge : MonoBehaviour
{
    public UILabel needGem;
    public UILabel nowGem;

    public GameObject btn_nor;
    public GameObject btn_hide;
    public GameObject baseItem;

    public UISprite tag;
    public UITable table;
    public ClientTotalRechargeCtrl arg;

    public void Init()
    {
        needGem.text = arg.val.ToString();
        nowGem.text = "( " + GamePlayer.Instance.data.haveUseGem + " / " + arg.val;

        // The check is strictly greater: with val 100 and 100 spent, the hidden button shows.
        if (GamePlayer.Instance.data.haveUseGem > arg.val)
        {
            btn_nor.SetActive(true);
            btn_hide.SetActive(false);
        }
        else
        {
            btn_nor.SetActive(false);
            btn_hide.SetActive(true);
        }
    }


    public void SetState(bool haveGet) 
    {
        tag.enabled = haveGet;
        btn_nor.SetActive(false);
    }
}
