/*
 * Fills a two- or three-slot pet evolution panel for one target id taken from ClientMegaData. Init
 * reads how many source card ids the target has. With one, it hides the third slot, centres the
 * second and uses the single arrow. With two, it shows all three slots. Slot 1 shows the target
 * card and slots 2 and 3 show the sources in cardIds order, each with its name and an icon loaded
 * through HxIO.
 */
using UnityEngine;

public class GameUI_MegaEvolution : MonoBehaviour {

    /// <summary>
    /// 更换图片的位置   
    /// </summary>

    [SerializeField]
    public UITexture mPetIcon1;
    [SerializeField]
    public UILabel mPetName1;
    [SerializeField]
    public UITexture mPetIcon2;
    [SerializeField]
    public UILabel mPetName2;
    [SerializeField]
    public UITexture mPetIcon3;
    [SerializeField]
    public UILabel mPetName3;

    [SerializeField]
    public GameObject[] mPet;

    [SerializeField]
    public UISprite mArrow;

    
	// Use this for initialization
    public void Init (string id)
    {
        // The number of source cards decides the layout; counts other than 1 or 2 fall through
        // both branches and change nothing.
        int level = ClientMegaData.Instance.dic[id].cardIds.Length;

        if (level == 1)
        {
            mPet[2].SetActive(false);
            // Vector3 is a value type, so the position is copied, edited and written back; only x
            // changes, to 0, which centres the second slot once the third is hidden.
            Vector3 initPosition = mPet[1].transform.localPosition;
            initPosition.x = 0;
            mPet[1].transform.localPosition = initPosition;
            mArrow.spriteName = "Arrow_1";

            string toId = id;
            string fromId1 = ClientMegaData.Instance.dic[id].cardIds[0];
            
            ClientCardCtrl ctrl = ClientCardData.Instance.GetClientCardCtrl(toId);
            mPetName1.text = ctrl.name;
            mPetIcon1.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ctrl.icon);
            
            ctrl = ClientCardData.Instance.GetClientCardCtrl(fromId1);
            mPetName2.text = ctrl.name;
            mPetIcon2.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ctrl.icon);
        }
        else if (level == 2)
        {
            mPet[2].SetActive(true);
            Vector3 initPosition = mPet[1].transform.localPosition;
            // With three slots the second moves back to x = -150, which undoes the centring left
            // by an earlier one-source call.
            initPosition.x = -150;
            mPet[1].transform.localPosition = initPosition;
            mArrow.spriteName = "Arrow_2";

            string toId = id;
            string fromId1 = ClientMegaData.Instance.dic[id].cardIds[0];
            string fromId2 = ClientMegaData.Instance.dic[id].cardIds[1];
            ClientCardCtrl ctrl = ClientCardData.Instance.GetClientCardCtrl(toId);
            mPetName1.text = ctrl.name;
            mPetIcon1.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ctrl.icon);

            ctrl = ClientCardData.Instance.GetClientCardCtrl(fromId1);
            mPetName2.text = ctrl.name;
            mPetIcon2.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ctrl.icon);

            ctrl = ClientCardData.Instance.GetClientCardCtrl(fromId2);
            mPetName3.text = ctrl.name;
            mPetIcon3.mainTexture = HxSingleton<HxIO>.Ins.LoadPetIcon(ctrl.icon);
        }
    }

}
