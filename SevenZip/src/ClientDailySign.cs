/*
 * Keeps monthly sign-in rewards as a JSON map from month number, as text, to that month's list of
 * daily reward entries. Init registers the instance and sets the asset key, LoadConfig fills the
 * map from InitData's bundle, and the getters index it by month and day.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientDailySign : ClientDataBase {
    private string configKey;
    private static ClientDailySign instance;
    private Dictionary<string, List<ClientDailySignCtrl>> data;
    private int index;

    private ClientDailySign() {

    }

    public static ClientDailySign Instance {
        get {
            if (instance == null) {
                instance = new ClientDailySign();
            }
            return instance;
        }
    }

    public override void LoadConfig() {
        var textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        if (textAsset != null)
        {
             
        }
        else
        {
            Debug.Log("it is null")  ;
            // With no asset the map is left empty rather than null, so the getters return null
            // instead of throwing.
            data = new Dictionary<string, List<ClientDailySignCtrl>>();
            return;
        }

        data = JsonUtil.DeserializeObject<Dictionary<string, List<ClientDailySignCtrl>>>(textAsset.text);
    }

    public override void Init() {
        InitData.Instance.clientDataList.Add(this);
        configKey = "month_sign_md5";
    }

    public ClientDailySignCtrl GetDialySignData(int mouth, int day) {
        // day is a zero-based list index: with 30 entries, days 0 to 29 return an entry, while 30
        // or -1 give null.
        if (data.ContainsKey(mouth.ToString()) && day >= 0 && data[mouth.ToString()].Count > day) {
            return data[mouth.ToString()][day];
        }
        return null;
    }

    public List<ClientDailySignCtrl> GetDialySignListData(int mouth) {
        if (data.ContainsKey(mouth.ToString()))
        {
            return data[mouth.ToString()];
        }
        return null;
    }
}

public class ClientDailySignCtrl {
    public int count;
    public string dropId;
    public int multiple;
    public int vipLevel;

    public ClientDailySignCtrl() {

    }
}
