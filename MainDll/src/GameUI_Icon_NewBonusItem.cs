/*
 * Shows or hides a single bonus icon texture held by the Bonus_Icon child of its root.
 */
using UnityEngine;

public class GameUI_Icon_NewBonusItem : GameUIbase
{


    static private GameObject mself = null;
    public override void InitUI(GameObject obj)
    {
        mself = obj;
        base.InitUI(obj);
        
    }

    public UITexture Icon
    {
        get
        {
            return uicompent.GetUITexture("Bonus_Icon");
        }
    }

    /// <summary>
    /// Sets the icon's texture and makes it visible; Clear hides it again.
    /// </summary>
    public void Insert(Texture tex, int count)
    {
        Icon.mainTexture = tex;
        Icon.gameObject.SetActive(true);
    }

    public void Clear()
    {
        Icon.gameObject.SetActive(false);
    }
}
