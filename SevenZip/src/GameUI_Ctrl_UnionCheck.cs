/*
 * One row in the guild applicant list. The manager sets PlayerID and calls Init, which looks up
 * the applicant in ServerGuild to fill the name, gender sprite and face photo. Agree and Disagree
 * send the answer for that id.
 */
using UnityEngine;

public class GameUI_Ctrl_UnionCheck : MonoBehaviour
{

    public string PlayerID;
    public UILabel PlayerName;
    public UISprite GenderIcon;
    public UITexture FaceIcon;
    /// <summary>
    /// index is the applicant position shown by this row; baseIndex is where it starts when the
    /// list is rebuilt.
    /// </summary>
    public int index;
    public int baseIndex;
    private ServerGuildApplierCtrl ApplierCtrl;

    public void Init()
    {
        ApplierCtrl = ServerGuild.Instance.GetGuildApplierByID(PlayerID);
        PlayerName.text = ApplierCtrl.applierName;
        // applierSex 0 picks the "nv" sprite and any other value picks "nan". MakePixelPerfect
        // then resizes the sprite to its native size.
        GenderIcon.spriteName = ApplierCtrl.applierSex == 0 ? "nv" : "nan";
        GenderIcon.MakePixelPerfect();
        // The face is loaded by the applicant's iconType with "_Icon" appended.
        FaceIcon.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(ApplierCtrl.iconType + "_Icon");
    }

    public void Clear()
    {
        PlayerName = null;
        GenderIcon = null;
        FaceIcon = null;
    }
    void Agree()
    {
        Debug.Log("Agree");
        // Each answer opens the network-waiting UI first and then sends the request for this row's
        // PlayerID.
        GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
        ServerGuild.Instance.AgreeApply(PlayerID);
    }
    void Disagree()
    {
        Debug.Log("Disagree");
        GameUI_Neting.Ins.OpenUI(GameUIType.NONE);
        ServerGuild.Instance.DisagreeApply(PlayerID);
    }

} 
