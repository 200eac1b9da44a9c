/*
 * A row view for one crystal stack in the bag list. Init fills the labels from the crystal data
 * and its ClientCrystal entry. It then shows either the select button (inlay mode) or the compose
 * button. Compose checks stack size and gem balance before opening GameUI_Con_PreciousCompose.
 * Select forwards the click to the bag screen, which calls SelectTag to move the highlight.
 */
using UnityEngine;

public class GameUI_Ctrl_PreciousStoneItem : MonoBehaviour 
{
    //Lv label
    public UILabel mLevel;
    public UITexture mIcon;
    public UILabel mName;
    public UILabel mInfo;
    public UILabel mCount;
    public GameObject mCompose;
    public GameObject mSelect;
    public int index = 0;
    public int baseIndex = 0;
    public GameCrystalCtrl mData;
    public GameObject mSelected;
    //合成是要几個水晶材料
    private int ComposeNeedCount = 5;

	//初始化資料
    public void Init(GameCrystalCtrl data,bool isInlay)
    {
        mData = data;
        ClientCrystalCtrl ctrl = ClientCrystal.Instance.GetCrystalCtrl(mData.id);
        if (mData.level < 10)
        {
            // The synthesis entry is read only below level 10, matching the check further down
            // that hides compose at level 10 and above.
            ComposeNeedCount = ClientCrystal.Instance.GetSynthesisCtrl(mData.id).count;
        }
        mIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPreciousStone(ctrl.icon);
        string type = GameTools.GetStoneAttributeDesc((GameProType)ctrl.type);
        mInfo.text = type + " " + ctrl.value.ToString();
        mName.text = ctrl.name + ":Lv." + data.level.ToString();
        mLevel.text =data.level.ToString();
        mCount.text = "No.:" + data.count.ToString();
        if (isInlay)
        {
            mCompose.SetActive(false);
            mSelect.SetActive(true);
        }
        else
        {
            // level > 9 is the same bound as level < 10 above, so the compose button appears
            // exactly when a synthesis count was loaded.
            if (mData.level > 9)
            {
                mCompose.SetActive(false);
            }
            else
            {
                mCompose.SetActive(true);
            }
            mSelect.SetActive(false);
        }
    }
    public void Clear()
    {
        // Drops the label and icon references; the bag screen's Clear calls this before discarding
        // its rows.
        mLevel = null;
        mIcon = null;
        mName = null;
        mInfo = null;
        mCount = null;
    }
    //按下合成按鈕
    public void Compose()
    {
        // Checks run in order: stack size first, then a gem balance of at least 80. Each failure
        // shows its own message and stops. For example, 4 crystals with 5 needed never reaches the
        // gem check.
        if (mData.count < ComposeNeedCount)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10201));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        if (GamePlayer.Instance.data.gem < 80)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_216));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        // The crystal is handed over through a static field that is set before InstanceUIObj is
        // called.
        GameUI_Con_PreciousCompose.mCrystalData = mData;
        GameUI_Con_PreciousCompose.Ins.InstanceUIObj();
    }
    //選按水晶
    public void Select()
    {
        GameUI_Ctrl_PreciousStone_Bag.Ins.ClickTag(this.gameObject);
    }
    //標誌選按
    public void SelectTag(bool isSelect)
    {
        if (isSelect)
        {
            mSelected.SetActive(true);
        }
        else
        {
            mSelected.SetActive(false);
        }
    }
}
