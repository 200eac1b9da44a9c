/*
 * Draws one gem slot in one of three states taken from a GameEquipmentCrystalCtrl: open and empty,
 * open with a gem, or locked. isInlay says whether the name label belongs to the current layout;
 * when it is false the name label is left untouched. CannotInlay and NotOpen set states directly;
 * the inlay screen calls NotOpen when the equipment has no crystal data.
 */
using UnityEngine;

public class GameUI_Ctrl_PreciousStone_InlayItem : MonoBehaviour {
    //服务器数据 
    private GameEquipmentCrystalCtrl stoneInfo;
    //icon
    public UITexture mIcon;
    //宝石类型
    public UILabel mName;
    //宝石等级
    public UILabel mLevel;
    //宝石描述
    public UILabel mInfo;
    //不能镶嵌界面
    public GameObject NotIn;
    /// <summary>
    /// mBlue colours the info and level text of a filled slot; mGray colours the info text of empty
    /// and locked slots.
    /// </summary>
    Color mBlue = new Color(0, 1, 0.96f);
    Color mGray = new Color(0.6f, 0.6f, 0.6f);

    public void Init(GameEquipmentCrystalCtrl data, bool isInlay)
    {
        // Init first hides the NotIn overlay, which CannotInlay may have shown. Here NotIn may be
        // unassigned.
        if(NotIn!=null)
            NotIn.SetActive(false);
        stoneInfo = data;
        if (data.open)
        {
            if (data.crystal == null)
            {
                mIcon.gameObject.SetActive(false);
                mLevel.gameObject.SetActive(false);
                if (isInlay)
                {
                    mName.gameObject.SetActive(false);
                }
                // An empty open slot hides icon and level and shows a grey prompt.
                mInfo.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20556);
                mInfo.color = mGray;
            }else
            {
                mIcon.gameObject.SetActive(true);
                mLevel.gameObject.SetActive(true);
                if (isInlay)
                {
                    mName.gameObject.SetActive(true);
                }
                // The gem definition is looked up by crystal id. The info line is the attribute
                // description for its type, a space and its value, and the level reads like
                // "Lv.3".
                ClientCrystalCtrl stone = ClientCrystal.Instance.GetCrystalCtrl(data.crystal.id);

                mIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPreciousStone(stone.icon);
                mIcon.transform.localScale = new Vector3(56, 56, 1);
                string temp = GameTools.GetStoneAttributeDesc((GameProType)stone.type);

                mInfo.text =  temp + " " + stone.value;
                if (isInlay)
                {
                    mName.text = stone.name;
                }
                mLevel.text = "Lv." + stone.level;
                mInfo.color = mBlue;
                mLevel.color = mBlue;
            }
        }
        else
        {
            mIcon.gameObject.SetActive(true);
            mIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPreciousStone("Lock");
            // The lock icon is sized 48x64, unlike the 56x56 used for gem icons.
            mIcon.transform.localScale = new Vector3(48, 64, 1);
            mLevel.gameObject.SetActive(false);
            if (isInlay)
            {
                mName.gameObject.SetActive(true);
                mName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20557);
            }
            mInfo.gameObject.SetActive(true);
            mInfo.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20558);
            mInfo.color = mGray;
        }
    }
    public void CannotInlay()
    {
        // Unlike Init, this method, and NotOpen with isInlay false, use NotIn without a null
        // check, so those paths need it assigned.
        NotIn.SetActive(true);
        mIcon.gameObject.SetActive(false);
        mLevel.gameObject.SetActive(false);
        mInfo.gameObject.SetActive(false);
    }
    public void NotOpen(bool isInlay)
    {
        if(!isInlay)
        {
            NotIn.SetActive(false);
        } 
        mIcon.gameObject.SetActive(true);
        mIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPreciousStone("Lock");
        mIcon.transform.localScale = new Vector3(48, 64, 1);
        mLevel.gameObject.SetActive(false);
        mInfo.gameObject.SetActive(true);
        mInfo.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20558);
        mInfo.color = mGray;
        if (isInlay)
        {
            mName.gameObject.SetActive(true);
            mName.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20557);
        } 
    }
}
