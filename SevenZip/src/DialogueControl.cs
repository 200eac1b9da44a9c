using UnityEngine;

/// <summary>
/// Story dialogue box: shows the lines of one dialogue id page by page with the speaker's name and
/// photo, then closes and calls back with the parameter it was given. An npcId of "0" is the player
/// speaking, and "#" in a line stands for the player's name.
/// </summary>
public class DialogueControl : MonoBehaviour
{
    public static DialogueControl instance;

    public GameObject Root;
    public UILabel label_Content;
    public UILabel label_NpcName;
    public UITexture tx_Photo;

    private ClientDialogCtrl[] dialogs;
    private int dialogIndex;
    private string parameter;
    private DialogueOverCallBack overCallBack;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
        Root = null;
    }

    /// <summary>
    /// Shows the box and keeps the main UI from taking input while it is open.
    /// </summary>
    public void InstanceUIObj()
    {
        Root.SetActive(true);
        if (GameUI_MainManager.uiManager != null)
        {
            GameUI_MainManager.uiManager.uiAppear = true;
        }
    }

    public void CloseUI()
    {
        Root.SetActive(false);
        if (GameUI_MainManager.uiManager != null)
        {
            GameUI_MainManager.uiManager.uiAppear = false;
        }
    }

    /// <summary>
    /// An unknown dialogue id closes the box at once and still calls back.
    /// </summary>
    public void SetupDialogueData(string dialogId, string param, DialogueOverCallBack callBack)
    {
        dialogs = ClientDialogData.Instance.GetDialogById(dialogId);
        dialogIndex = 0;
        parameter = param;
        overCallBack = callBack;
        if (dialogs == null || dialogs.Length == 0)
        {
            Over();
            return;
        }
        ShowDialog();
    }

    void ShowDialog()
    {
        ClientDialogCtrl dialog = dialogs[dialogIndex];
        string playerName = GamePlayer.Instance.data.playerName;
        label_Content.text = dialog.info.Replace("#", playerName);
        if (dialog.npcId.Equals("0"))
        {
            label_NpcName.text = playerName;
            tx_Photo.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(GamePlayer.Instance.data.avatar.ToString() + "_Icon");
        }
        else
        {
            label_NpcName.text = dialog.npcName;
            tx_Photo.mainTexture = HxSingleton<HxIO>.Ins.LoadPhoto(dialog.npcId);
        }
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
        CloseUI();
        DialogueOverCallBack callBack = overCallBack;
        overCallBack = null;
        if (callBack != null)
        {
            callBack(parameter);
        }
    }
}
