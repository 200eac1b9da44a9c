/*
 * Drives one pet slot of the melt screen. Init and RemovePet show the empty look: the add marker,
 * the "Quality_1" frame and no icon. AddPet stores the pet id and shows that pet's icon and
 * quality frame. The index field is the slot's position, which the melt screen uses to clear its
 * matching chosen entry.
 */
using UnityEngine;

public class GameUI_Ctrl_MeltPet : MonoBehaviour
{
    public int index;

    public UISprite quality;
    public UISprite add;
    public UITexture icon;
    public GameObject cancel;

    public string nowPetId;

    public void Init()
    {
        icon.enabled = false;
        quality.enabled = true;
        add.enabled = true;
        quality.spriteName = "Quality_1";
        cancel.SetActive(false);
    }

    public void Clear()
    {
        quality = null;
        add = null;
        icon = null;
        cancel = null;
    }

    public void AddPet(string petId)
    {
        nowPetId = petId;
        icon.enabled = true;
        // petId must be a key of GameCards.Instance.dic. The frame name is built from the card's
        // quality, so quality 3 gives "Quality_3".
        icon.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(GameCards.Instance.dic[petId].data.icon);
        quality.enabled = true;
        quality.spriteName = "Quality_" + GameCards.Instance.dic[petId].data.quality;
        add.enabled = false;
        if (cancel != null)
        {
            cancel.SetActive(true);
        }
    }

    public void RemovePet()
    {
        icon.enabled = false;
        add.enabled = true;
        quality.spriteName = "Quality_1";
        if (cancel != null)
        {
            cancel.SetActive(false);
        }
    }
}
