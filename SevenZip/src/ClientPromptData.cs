/*
 * Loads a string-to-string table of prompt texts from the asset bundle into dic, keyed as in the
 * JSON. Init sets the key and registers the singleton, and LoadConfig runs the GameTools.MD5Right
 * check before deserializing.
 */
using System.Collections.Generic;
using UnityEngine;
/*
 * 提示文字
 * */
public class ClientPromptData : ClientDataBase
{
    private string configKey;

    private ClientPromptData() { }
    private static ClientPromptData instance;
    public static ClientPromptData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientPromptData();
            }
            return instance;
        }
    }

    public Dictionary<string, string> dic;

    public override void LoadConfig()
    {
        TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        // If the check fails, it shows the login error dialog, calls InitCallBack and returns,
        // leaving dic unassigned (null on the first load).
        if (!GameTools.MD5Right(configKey, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        dic = JsonUtil.DeserializeObject<Dictionary<string, string>>(textAsset.text);
    }

    public override void Init()
    {
        configKey = "prompt_md5";
        InitData.Instance.clientDataList.Add(this);
    }
}
