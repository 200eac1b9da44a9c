/// <summary>
/// 邀请码数据
/// </summary>
public class ClientInviteData :ClientDataBase
{
    /// <summary>
    /// The key names the entry in ClientData.Instance.configData that LoadConfig parses.
    /// </summary>
    string configKey;

    private static ClientInviteData instance;
    public ClientInviteCtrl data;

    private ClientInviteData() { }
    public static ClientInviteData Instance {
        get {
            if (instance == null) {
                instance = new ClientInviteData();
            }
            return instance;
        }
    }


    public override void LoadConfig() {
        // Reads a JSON string already stored in ClientData.Instance.configData rather than loading
        // an asset from the bundle, and parses it without the MD5 check.
        string temp = ClientData.Instance.configData[configKey];
        this.data = JsonUtil.DeserializeObject<ClientInviteCtrl>(temp);
    }


    public override void Init() {
        InitData.Instance.clientDataList.Add(this);
        configKey = "invite_md5";
    }
}

public class ClientInviteCtrl {
    public string[] invite_award;
}
