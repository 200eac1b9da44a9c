/*
 * Shows the detail panel for one inlaid crystal. InitGameData keeps the GameCrystalCtrl and fills
 * the icon, name, level and attribute text from the ClientCrystal entry for its id. Close and
 * unload are both handed to GameUI_Ctrl_PreciousStone_Inlay; unload first asks for confirmation
 * and calls UnInstalCrystal only from the confirm callback.
 */
using UnityEngine;

public class GameUI_Ctrl_PreciousInfo : MonoBehaviour 
{
    //Lv label
    public UITexture mIcon;
    public UILabel mLevel;
    public UILabel mName;
    public UILabel mLevel2;
    public UILabel mProperty;
    public TweenScale mTsAnim;

    GameCrystalCtrl mData;
    public void InitGameData(GameCrystalCtrl item)
    {
        // mData must be set before Unload, which re-reads the removal cost by mData.id.
        mData = item;
        ClientCrystalCtrl ctrl = ClientCrystal.Instance.GetCrystalCtrl(mData.id);
        mIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPreciousStone(ctrl.icon);
        string type = GameTools.GetStoneAttributeDesc((GameProType)ctrl.type);
        mProperty.text = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_20555) + type + " " + ctrl.value.ToString();
        mName.text = ctrl.name;
        mLevel.text = "Lv." + ctrl.level.ToString();
        mLevel2.text = "Lv." + ctrl.level.ToString();
    }

    public void ClickClose()
    {
        GameUI_Ctrl_PreciousStone_Inlay.Ins.RebackInlay();
    }

    public void Unload()
    {
        string tmp = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_10193);
        // The "#" in the text is replaced with the crystal's removeGem cost.
        tmp = tmp.Replace("#", ClientCrystal.Instance.GetCrystalCtrl(mData.id).removeGem.ToString());
        GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.ALL, tmp);
        GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        GameUI_Confirm.Ins.clickConfirmCallBack += UnloadCallback;
    }

    public void UnloadCallback()
    {
        // Detach first, so a later confirm from another dialog does not uninstall again.
        GameUI_Confirm.Ins.clickConfirmCallBack -= UnloadCallback;
        GameUI_Ctrl_PreciousStone_Inlay.Ins.UnInstalCrystal();
    }
}
