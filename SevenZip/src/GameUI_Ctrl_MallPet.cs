/*
 * Sets up the pet shop tab and its three gacha entries. Init hides petBg and adjusts the panel
 * while NoobGuidanceCtrl.Instance.isOpenNoobMall is set. It gives each entry its GachaType before
 * calling its Init and shows firstTenGachaFlagObj until ServerGacha reports wasSettingFirstPetTen.
 * StopCorou stops all three refresh timers.
 */
using UnityEngine;
/// <summary>
/// 商城-宠物
/// </summary>
public class GameUI_Ctrl_MallPet : MonoBehaviour {
    public UIPanel myPanel;
    public static GameUI_Ctrl_MallPet instance;
    public GameUI_Ctrl_Gacha_PetItem gachaNormal;               //普通
    public GameUI_Ctrl_Gacha_PetItem gachaGood;                 //高级
    public GameUI_Ctrl_Gacha_PetItem gachaGreat;                //终极

    public GameObject petBg;
    public GameObject firstTenGachaFlagObj;

	void Awake() {
        instance = this;
	}

    public void Release() {
        gachaNormal.Release();
        gachaGood.Release();
        gachaGreat.Release();
    }
	
    /// <summary>
    /// 把三种扭蛋放到对应的位置
    /// </summary>
    public void Init() {
        petBg.SetActive(false);
        if (NoobGuidanceCtrl.Instance.isOpenNoobMall) {
            // Only the clip y and local y change, to -228.3945 and 230; the other components are
            // kept.
            myPanel.clipRange = new Vector4(myPanel.clipRange.x, -228.3945f, myPanel.clipRange.z, myPanel.clipRange.w);
            myPanel.transform.localPosition = new Vector3(myPanel.transform.localPosition.x, 230f, myPanel.transform.localPosition.z);
        }

        // The type is set before Init so that each entry initialises with its own GachaType.
        gachaNormal._type = GachaType.NORMAL;
        gachaNormal.Init();

        gachaGood._type = GachaType.GOOD;
        gachaGood.Init();

        gachaGreat._type = GachaType.GREAT;
        gachaGreat.Init();

        if (ServerGacha.Instance.wasSettingFirstPetTen) {
            firstTenGachaFlagObj.SetActive(false);
        } else {
            firstTenGachaFlagObj.SetActive(true);
        }
    }

    /// <summary>
    /// Maps a GachaType to the entry showing it; types outside these three do nothing.
    /// </summary>
    private void StopCorou(GachaType _type) {

        switch (_type) {
            case GachaType.NORMAL:
                gachaNormal.StopRefreshTime();
                break;
            case GachaType.GOOD:
                gachaGood.StopRefreshTime();
                break;
            case GachaType.GREAT:
                gachaGreat.StopRefreshTime();
                break;
        }
    }

    public void StopCorou() {
        StopCorou(GachaType.GOOD);
        StopCorou(GachaType.GREAT);
        StopCorou(GachaType.NORMAL);
    }
}
