/*
 * Holds the references GameUI_Ctrl_Vip fills for one vip row: its marker, labels, index and
 * description slots; its own methods are empty.
 */
using UnityEngine;

public class GameUI_Ctrl_VipItem : MonoBehaviour
{
    public static GameUI_Ctrl_VipItem instance;
    public GameObject myVipObj;
    public UILabel vipLevelLabel, chargeLabel;
    public int vipIndex;
    public GameUI_Ctrl_VipDescItem[] descItems;

    private void Awake()
    {

    }

    void Update()
    {
    }

    public void Init()
    {
    }
}
