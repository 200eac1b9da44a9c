/*
 * ChangeState gives a button one of three looks. Active means shown and clickable with the hide
 * overlay off. Inactive means shown, collider off and overlay on. Hidden turns the whole object
 * off.
 */
using UnityEngine;

public class GameUI_Ctrl_BtnControl : MonoBehaviour
{
    public UISprite sprite;
    public BoxCollider collider;
    public BtnState state;
    public string activeName;
    public string inactiveName;
    public GameObject hide;

    public void ChangeState(BtnState state)
    {
        switch (state)
        {
            case BtnState.active:
                this.gameObject.SetActive(true);
                collider.enabled = true;
                hide.SetActive(false);
                break;
            case BtnState.inactive:
                this.gameObject.SetActive(true);
                collider.enabled = false;
                hide.SetActive(true);
                break;
            // Hiding changes neither the collider nor the overlay, so both come back as they were
            // if the object is reactivated elsewhere.
            case BtnState.hide:
                this.gameObject.SetActive(false);
                break;
        }
    }
}
