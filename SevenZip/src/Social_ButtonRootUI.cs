using UnityEngine;

/// <summary>
/// The buttons shown over a clicked city robot: ask as friend, write a letter, or close. Closing
/// lets the robot leave its clicked state and walk on.
/// </summary>
public class Social_ButtonRootUI : MonoBehaviour
{
    public static Social_ButtonRootUI instance;

    public GameObject Root;
    public UILabel label_Name;

    private string roleId = string.Empty;

    void Awake()
    {
        // Each click makes a new copy; the previous one is closed and removed.
        if (instance != null && instance != this)
        {
            instance.SetRootActive(false);
            Destroy(instance.gameObject);
        }
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
        Root = null;
    }

    /// <summary>
    /// Shows the buttons for this robot, placed over it on screen.
    /// </summary>
    public void ClickPlayerSetPosition(string roleid, string playerName)
    {
        roleId = roleid;
        label_Name.text = playerName;
        Root.SetActive(true);

        if (FSMRobotsCtrl.instance == null || !FSMRobotsCtrl.instance.Dic_Robots.ContainsKey(roleid))
            return;
        Camera worldCamera = Camera.main;
        Camera uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        if (worldCamera == null || uiCamera == null)
            return;
        Vector3 screen = worldCamera.WorldToScreenPoint(FSMRobotsCtrl.instance.Dic_Robots[roleid].transform.position);
        Vector3 pos = uiCamera.ScreenToWorldPoint(screen);
        pos.z = Root.transform.position.z;
        Root.transform.position = pos;
    }

    public void SetRootActive(bool active)
    {
        Root.SetActive(active);
        if (!active && FSMRobotsCtrl.instance != null)
        {
            FSMRobotsCtrl.instance.SetRobotClicked(roleId);
        }
    }

    void ClickAddFriend()
    {
        GameFriends.Instance.AddFriend(int.Parse(roleId));
        SetRootActive(false);
    }

    void ClickSendMessage()
    {
        SendMessageUI.instance.DisplayMessagePanel(roleId, SendMessageType.privateChat);
        SetRootActive(false);
    }

    void ClickClose()
    {
        SetRootActive(false);
    }
}
