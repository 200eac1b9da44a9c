/*
 * Loads story triggers as a two-level JSON map: open type, then argument id, to an entry naming
 * the talk to play. Init registers the instance and sets the asset key; LoadConfig, run after it,
 * checks the text with GameTools.MD5Right and deserializes, leaving datas unassigned on failure.
 * GetDialogById walks both levels and returns null when either key is absent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 本地剧情内容功能类
/// </summary>
public class ClientDramaData:ClientDataBase {
    private string configKey;
    private static ClientDramaData instance;

    //dictionary中的第二个参数k，代表的是剧情组中每一个剧情的编号
    private Dictionary<string, Dictionary<string, ClientDramaCtrl>> datas;

    private ClientDramaData() {

    }

    public static ClientDramaData Instance {
        get {
            if (instance == null) {
                instance = new ClientDramaData();
            }
            return instance;
        }
    }

    public override void LoadConfig() {
        var textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey, textAsset.text)) {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        datas = JsonUtil.DeserializeObject<Dictionary<string, Dictionary<string, ClientDramaCtrl>>>(textAsset.text);
    }


    public override void Init() {
        InitData.Instance.clientDataList.Add(this);
        configKey = "drama_md5";
    }

    public ClientDramaCtrl GetDialogById(DramaOpenType openType, string argId) {
        // Outer keys are the enum's integer value as text, so a member whose value is 2 looks up
        // "2"; the inner map is then searched by argId.
        string type = ((int) openType).ToString();
        if (datas.ContainsKey(type)) {
            Dictionary<string, ClientDramaCtrl> d = datas[type];//把当前的这种类型，都拿出来，然后作为一个列表
            if (d.ContainsKey(argId)) {
                return d[argId];
            }
            return null;
        }
        return null;
    }

}

/// <summary>
/// Entry read from the drama JSON; isPlay is neither read nor written by this class.
/// </summary>
public class ClientDramaCtrl {
    /// <summary>
    /// 标记当前的剧情是否已经出现过
    /// </summary>
    public int repeat;
    /// <summary>
    /// 谈话的id
    /// </summary>
    public string talkId;
    //判断剧情是否已经播放过了
    public bool isPlay;



}
