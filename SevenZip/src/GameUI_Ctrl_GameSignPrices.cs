/*
 * Shows one sign-in reward slot from GameSign.Instance.items at position index, with separate
 * looks for claimed, claimable and not-yet-claimable slots.
 */
using UnityEngine;

public class GameUI_Ctrl_GameSignPrices : MonoBehaviour {

    public UITexture icon;
    public UILabel count;
    public int index;
    public GameObject canGetObj;
    public GameObject haveGetObj;
    public UISprite bg;

    public void Init()
    {
        GameSignItem data=GameSign.Instance.items[index];
        // A claimed slot hides canGetObj and turns clicks off; bg keeps whatever sprite it already
        // had, because only the unclaimed branches set it.
        if (data.haveGot)
        {
            this.haveGetObj.SetActive(true);
            this.canGetObj.SetActive(false);
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else 
        {
            this.haveGetObj.SetActive(false);
            // Only a claimable slot gets an enabled collider, so clicks reach the slot only in
            // this state.
            if (data.canGet)
            {
                this.canGetObj.SetActive(true);
                this.gameObject.GetComponent<BoxCollider>().enabled = true;
                bg.spriteName = "12";
            }
            else
            {
                this.canGetObj.SetActive(false);
                this.gameObject.GetComponent<BoxCollider>().enabled = false;
                bg.spriteName = "9";
            }
        }
        // Uses the first texture returned for the drop id. index must already be set before Init
        // runs, as the manager does.
        this.icon.mainTexture = ClientDropData.Instance.GetDropIcon(data.dropId)[0];
        this.count.text = "X" + data.count;
        

    }

}
