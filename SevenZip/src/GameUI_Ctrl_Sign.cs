/*
 * Sets up one sign-in entry. canSign and haveSign choose which button or tag is shown. The drops
 * listed under dropId fill exactly three item widgets, and widgets past the drop count get a null
 * drop, which hides them.
 */
using UnityEngine;

public class GameUI_Ctrl_Sign : MonoBehaviour 
{
    public GameUI_Ctrl_SignItem[] items ;
    public GameObject norBtn;
    public GameObject hideBtn;
    public GameObject tag;
    public string dropId;
    public bool canSign;
    public bool haveSign;

    public void Init()
    {
        if (canSign)
        {
            if (haveSign)
            {
                tag.SetActive(true);
                norBtn.SetActive(false);
            }
            else
            {
                norBtn.SetActive(true);
            }
        }
        else
        {
            hideBtn.SetActive(true);
        }
        ClientDropCtrl[] drops = ClientDropData.Instance.dic[dropId];
        // items needs at least three elements, and dropId must be a key of
        // ClientDropData.Instance.dic.
        for (int i = 0; i < 3; ++i )
        {
            if (i < drops.Length)
            {
                items[i].drop = drops[i];
                items[i].Init();
            }
            else
            {
                items[i].drop = null;
                items[i].Init();
            }
        }
    }
}
