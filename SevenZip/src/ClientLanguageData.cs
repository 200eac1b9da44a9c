/*
 * Singleton that loads a table mapping language ids, written as strings, to display text.
 * GetLanguage returns that text and falls back to "No Data", so it can be called even before the
 * table loads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 语言数据
/// </summary>
public class ClientLanguageData : ClientDataBase {

    string configKey;

    private static ClientLanguageData instance;
    public Dictionary<string, string> dic;

    private ClientLanguageData() { }
    public static ClientLanguageData Instance {
        get {
            if (instance == null) {
                instance = new ClientLanguageData();
            }
            return instance;
        }
    }

    public override void Init() {
        // Unlike the other loaders, this one calls the base Init before setting its key.
        base.Init();
        configKey = "language_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    public override void LoadConfig() {
        // The table is parsed without the MD5 check used by the other loaders.
        TextAsset temp = InitData.Instance.bundle.Load(configKey) as TextAsset;
        this.dic = JsonUtil.DeserializeObject<Dictionary<string, string>>(temp.text);
    }

    public string GetLanguage(int languageId) {//语言表level唯一id对应语言文字
        // Id 1024 is looked up as "1024"; a null table or a missing id returns "No Data".
        if (dic != null && dic.ContainsKey(languageId.ToString())) {
            return dic[languageId.ToString()];
        } else {
            return "No Data";
        }
    }
}
