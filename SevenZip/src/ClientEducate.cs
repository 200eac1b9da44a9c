/*
 * Holds pet training tables: a list of per-level entries with gold cost and base experience rate,
 * and a map of training grades. Init registers the instance and sets both asset keys. LoadConfig
 * checks and deserializes the level list first, then the grade map, stopping at the first text
 * that fails GameTools.MD5Right. Lookups index the level list by level minus one and scale the
 * base rate by the chosen EducationType.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClientEducate : ClientDataBase {
    private string configKey;
    private string configGradeKey;
    private static ClientEducate instance;
    public List<ClientEducateCtrl> datas;
    public Dictionary<string, ClientEducateGradeCtrl> gradeDatas;

    private ClientEducate() {

    }

    public static ClientEducate Instance {
        get {
            if (instance == null) {
                instance = new ClientEducate();
            }
            return instance;
        }
    }

    public override void Init() {
        configKey = "educate_md5";
        configGradeKey = "educate_grade_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    public override void LoadConfig() {
        var textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey, textAsset.text)) {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        datas = JsonUtil.DeserializeObject<List<ClientEducateCtrl>>(textAsset.text);
        // If the first check failed neither table is loaded; if this second one fails, datas is
        // already set but gradeDatas is not.
        textAsset = (TextAsset)InitData.Instance.bundle.Load(configGradeKey);
        if (!GameTools.MD5Right(configGradeKey, textAsset.text)) {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        gradeDatas = JsonUtil.DeserializeObject<Dictionary<string, ClientEducateGradeCtrl>>(textAsset.text);
    }

    public int GetNeedMoney(int petLevel) {
        // Level 1 reads index 0; level 0 or a level past the list's end throws
        // ArgumentOutOfRangeException.
        return datas[petLevel - 1].gold;
    }

    /// <summary>
    /// 根据小时数量获得取消训练的花费
    /// </summary>
    /// <param name="hour"></param>
    /// <returns></returns>
    public int GetAddSpeedTrinPrice(int hour) {
        // Per-hour price from train_fast, keyed by hour as text, times the player's
        // trainHaltCount: a price of 10 at hour 2 with a count of 3 gives 30.
        return ClientBaseConfig.Instance.data.train_fast[hour.ToString()] * ServerPlayer.Instance.data.trainHaltCount;
    }

    public int GetEducateSpeed(int playerLevel, EducationType _type) {
        switch (_type) {
            case EducationType.PUTONG:
                return datas[playerLevel - 1].expptm;
            case EducationType.JIAQIANG:
                // Multiplying before dividing keeps integer precision: with expptm 7 the five
                // grades give 7, 8, 10, 14 and 17, truncating 8.4, 10.5 and 17.5, whereas 7 * (6 /
                // 5) would give 7. Any other type yields 0.
                return datas[playerLevel - 1].expptm * 6/5;
            case EducationType.BAIJIN:
                return datas[playerLevel - 1].expptm *3/2;
            case EducationType.ZHIZUN:
                return datas[playerLevel - 1].expptm * 2;
            case EducationType.NITIAN:
                return datas[playerLevel - 1].expptm * 5/2;
            default:
                return 0;
        }
    }
}

public class ClientEducateCtrl {
    public int expptm;
    public int gold;
}

public class ClientEducateGradeCtrl {
    public string name;
    public int price;
    public int speed;
    public int vipLevel;
}
