using UnityEngine;

/// <summary>
/// Dialogue of the opening fight, shown page by page; "#" in a line and the player's own lines
/// (npcId "0") use the name chosen in the opening. After the last page the opening ends and the
/// game's login data is loaded.
/// </summary>
public class BeginAnimationDialogue : MonoBehaviour
{
    public static BeginAnimationDialogue Ins;

    public GameObject Root;
    public UILabel label_Content;
    public UILabel label_Name;
    public string fightDialogueId1;

    private ClientDialogCtrl[] dialogs;
    private int dialogIndex;

    void Awake()
    {
        Ins = this;
    }

    void OnDestroy()
    {
        Ins = null;
        Root = null;
    }

    public void BeginFightDialgoue1()
    {
        dialogs = ClientDialogData.Instance.GetDialogById(fightDialogueId1);
        dialogIndex = 0;
        if (dialogs == null || dialogs.Length == 0)
        {
            Over();
            return;
        }
        Root.SetActive(true);
        ShowDialog();
    }

    void ShowDialog()
    {
        ClientDialogCtrl dialog = dialogs[dialogIndex];
        string roleName = BeginAnimationCon.Ins.RoleName;
        label_Content.text = dialog.info.Replace("#", roleName);
        label_Name.text = dialog.npcId.Equals("0") ? roleName : dialog.npcName;
    }

    void ClickNext()
    {
        if (dialogs == null)
            return;
        dialogIndex++;
        if (dialogIndex < dialogs.Length)
        {
            ShowDialog();
        }
        else
        {
            Over();
        }
    }

    void Over()
    {
        dialogs = null;
        Root.SetActive(false);
        BeginAnimationCon.Ins.ClickSkipAnimation();
    }
}
