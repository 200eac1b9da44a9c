using UnityEngine;

/// <summary>
/// Panel for writing to one player: a private letter (mail) or a message, sent when the player
/// presses send.
/// </summary>
public class SendMessageUI : MonoBehaviour
{
    public static SendMessageUI instance;

    public GameObject Root;
    public UIInput input;

    private string roleId = string.Empty;
    private SendMessageType type;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
        Root = null;
    }

    public void DisplayMessagePanel(string roleID, SendMessageType messageType)
    {
        roleId = roleID;
        type = messageType;
        input.text = string.Empty;
        Root.SetActive(true);
    }

    void ClickSend()
    {
        string content = ClientRoleNameData.Instance.ResetSensityiveKeyWords(input.text);
        // Blank or spaces-only text is not sent.
        if (content.Replace(" ", string.Empty).Equals(string.Empty))
            return;

        int id = int.Parse(roleId);
        if (type == SendMessageType.privateChat)
        {
            GameMail.Instance.SendMail(id, content);
        }
        else
        {
            GameMessage.Instance.SendGameMessage(id, content);
        }
        ClickClose();
    }

    void ClickClose()
    {
        input.text = string.Empty;
        Root.SetActive(false);
    }
}
