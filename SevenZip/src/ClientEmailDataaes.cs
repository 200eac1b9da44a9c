/*
 * Holds mail templates as a JSON map from key to a template giving source, subject, reward drop
 * and trigger. Init registers the instance and sets the asset key; LoadConfig, run after it,
 * checks the text with GameTools.MD5Right and deserializes into the public dic, and GetEmailData
 * returns the template for a key or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientEmailData:ClientDataBase {
    private string configKey;
    private static ClientEmailData instance;
    public Dictionary<string, ClientEmailCtrl> dic;

    private ClientEmailData() {

    }

    public static ClientEmailData Instance {
        get {
            if (instance == null) {
                instance = new ClientEmailData();
            }
            return instance;
        }
    }
    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey = "email_md5";
    }

    public override void LoadConfig() {
        var textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        // A failed check prompts the player and hooks the quit-on-confirm callback, leaving dic
        // unassigned.
        if (!GameTools.MD5Right(configKey, textAsset.text)) {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientEmailCtrl>>(textAsset.text);
    }

    public ClientEmailCtrl GetEmailData(string key) {
        // A missing key yields null rather than an exception.
        if (dic.ContainsKey(key)) {
            return dic[key];
        }
        return null;
    }
}
/// <summary>
/// 邮件控制信息
/// </summary>
public class ClientEmailCtrl {
    public string emailName;        //邮件来源名
    public string emailSubject;     //邮件主题
    public string dropId;           //邮件掉落奖励
    public int opportunity;         //触发时机
    public string parameter;        //触发参数

}
