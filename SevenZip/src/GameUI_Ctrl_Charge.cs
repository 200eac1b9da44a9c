/*
 * Shows VIP progress and sets up the charge screen. Init reads the player's VIP level and total
 * charge against the per-level thresholds in chargeMoneys. It fills the level labels, the progress
 * text and the slider, and picks the full-VIP or normal view. It writes the remaining amount into
 * the info text and then initializes the gift view and the charge list. Release forwards to both
 * child managers.
 */
using UnityEngine;

public class GameUI_Ctrl_Charge : MonoBehaviour {

    public GameObject fullVipOpenObj;
    public GameObject fullVipCloseObj;

    public UILabel vipNowLabel;
    public UILabel vipNext0Label;
    public UILabel vipNext1Label;

    public UILabel progressValLabel;
    public UILabel chargeInfoLabel;

    public UISlider slider;

    public GameUI_Ctrl_MallLiBaoViewManager viewManager;
    public GameUI_Ctrl_ChargeManager chargeManager;

    string chargeInfo = string.Empty;


	// Use this for initialization
	void Start () {
	
	}

    public void Release()
    {
        viewManager.Release();
        chargeManager.Release();
    }
	
	// Update is called once per frame
	void Update () {
	
	}



    public void Init()
    {
        int nowVipLevel = GamePlayer.Instance.data.vipLevel;
        vipNowLabel.text = (nowVipLevel).ToString();
        // Both next-level labels show vipLevel + 1, even at the top level.
        vipNext0Label.text = vipNext1Label.text = (GamePlayer.Instance.data.vipLevel + 1).ToString();

        int needVal = 0;

        //是初始等级
        if (nowVipLevel == 0)
        {
            needVal = ClientVipData.Instance.chargeMoneys[0];
            progressValLabel.text  = GamePlayer.Instance.data.vipCharge + "/" + ClientVipData.Instance.chargeMoneys[nowVipLevel];
            slider.sliderValue = GamePlayer.Instance.data.vipCharge * 1.0f / ClientVipData.Instance.chargeMoneys[nowVipLevel];
        }
        //vip已满级
        else if(nowVipLevel == ClientVipData.Instance.chargeMoneys.Count)
        {
            needVal = 0;
            progressValLabel.text = GamePlayer.Instance.data.vipCharge + "/" + ClientVipData.Instance.chargeMoneys[nowVipLevel-1];
            slider.sliderValue = 1;
        }
        //vip升级中
        else
        {
            // e.g. level 2 with a threshold of 500 and a charge of 320 gives needVal 180, the text
            // "320/500" and slider 0.64.
            needVal = ClientVipData.Instance.chargeMoneys[nowVipLevel] - GamePlayer.Instance.data.vipCharge;

            progressValLabel.text = GamePlayer.Instance.data.vipCharge + "/" + ClientVipData.Instance.chargeMoneys[nowVipLevel];
            slider.sliderValue = GamePlayer.Instance.data.vipCharge * 1.0f / ClientVipData.Instance.chargeMoneys[nowVipLevel];
        }

        if (nowVipLevel >= ClientVipData.Instance.chargeMoneys.Count)
        {
            fullVipOpenObj.SetActive(true);
            fullVipCloseObj.SetActive(false);
        }
        else
        {
            fullVipOpenObj.SetActive(false);
            fullVipCloseObj.SetActive(true);
        }

        chargeInfo = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10132);
        // Every "#" in the language text is replaced by needVal.
        chargeInfoLabel.text = chargeInfo.Replace("#", needVal.ToString());


        viewManager.flag = true;

        // The gift view is given the next level, clamped to the threshold count. e.g. 10
        // thresholds at level 10 stays 10.
        int lvMax = GamePlayer.Instance.data.vipLevel + 1;

        if (lvMax > ClientVipData.Instance.chargeMoneys.Count)
        {
            lvMax = ClientVipData.Instance.chargeMoneys.Count;
        }

        viewManager.Init(lvMax);

        chargeManager.Init();
    }
} 
