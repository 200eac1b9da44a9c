/*
 * Holds the mega evolution table as a dictionary keyed by string. Init sets the bundle key and
 * registers the singleton. LoadConfig then reads that asset and deserializes it into dic with no
 * further processing.
 */
using UnityEngine;

public class ClientMegaData : ClientDataBase
{
    string configKey;
    public System.Collections.Generic.Dictionary<string, ClientMegaCtrl> dic;
    private static ClientMegaData instance;

    private ClientMegaData() { }
    public static ClientMegaData Instance
    {
        get
        {
            if (instance == null) instance = new ClientMegaData();
            return instance;
        }
    }

    public override void LoadConfig()
    {
        TextAsset asset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        dic = JsonUtil.DeserializeObject<System.Collections.Generic.Dictionary<string, ClientMegaCtrl>>(asset.text);
     }

    public override void Init()
    {
        configKey = "mega_evolution_md5";
        InitData.Instance.clientDataList.Add(this);
    }
}
