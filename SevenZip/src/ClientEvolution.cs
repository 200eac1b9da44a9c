/*
 * Singleton holding pet evolution rules keyed by pet id, loaded from one table that is checked
 * with GameTools.MD5Right. LoadConfig parses dic and then calls InitEvolutionHandbook to derive
 * list_Handbook, so the handbook only matches the rules after a successful load. In each rule,
 * lastId holds the comma-separated ids the pet can evolve into; nextIds and RandowId expose them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 进化数据
/// </summary>
public class ClientEvolution : ClientDataBase {

    private string configKey;

    private static ClientEvolution instance;
    public Dictionary<string, ClientEvolutionCtrl> dic;
    public List<string[]> list_Handbook;

    private ClientEvolution() { }
    public static ClientEvolution Instance {
        get {
            if (instance == null) {
                instance = new ClientEvolution();
            }
            return instance;
        }
    }

    public override void LoadConfig() {
        TextAsset loadTextAsset = InitData.Instance.bundle.Load(this.configKey) as TextAsset;
        if (GameTools.MD5Right(configKey, loadTextAsset.text) == false) {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        dic = JsonUtil.DeserializeObject<Dictionary<string, ClientEvolutionCtrl>>(loadTextAsset.text);
        InitEvolutionHandbook();
    }

    public override void Init() {
        configKey = "pet_evolution_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    /// <summary>
    /// A pet can evolve exactly when its id has a rule in dic.
    /// </summary>
    public bool CanEvolution(string petId) {
        if (dic.ContainsKey(petId)) {
            return true;
        } else {
            return false;
        }
    }

    public void InitEvolutionHandbook() {
        list_Handbook = new List<string[]>();

        // tempDic is a working copy: removing an id from it marks that id as already placed in a
        // handbook row, while dic stays unchanged during the enumeration.
        Dictionary<string, ClientEvolutionCtrl> tempDic = new Dictionary<string, ClientEvolutionCtrl>();
        foreach (var item in dic.Keys) {
            tempDic.Add(item, dic[item]);
        }

        foreach (var data in dic) {
            string[] nextIds = data.Value.nextIds;
            // A branching rule adds one row per target, as [pet, target, null], and leaves its own
            // id in tempDic.
            if (nextIds.Length > 1) {
                for (int i = 0; i < nextIds.Length; i++) {
                    string[] temp = new string[3];
                    temp[0] = data.Key;
                    temp[1] = nextIds[i];
                    list_Handbook.Add(temp);
                }
            } else {
                // With A→B and B→C, visiting A first yields [A, B, C] and removes A and B, so B
                // adds no row of its own. Visiting B first yields [B, C, null], and A then yields
                // [A, B, null]. The rows formed therefore depend on the order in which dic
                // enumerates its keys.
                if (tempDic.ContainsKey(data.Key)) {
                    string[] temp = new string[3];
                    temp[0] = data.Key;
                    temp[1] = data.Value.lastId;
                    if (tempDic.ContainsKey(data.Value.lastId)) {
                        temp[2] = dic[data.Value.lastId].lastId;
                        tempDic.Remove(data.Value.lastId);
                    }
                    tempDic.Remove(data.Key);
                    list_Handbook.Add(temp);
                }

            }
        }
    }

    /// <summary>
    /// Returns the tinySpot of the card at the end of an evolution chain.
    /// </summary>
    public int GetLastStar(string _id){

        string id = _id;
        while (true) {
            if (dic.ContainsKey(id)) {
                // Follows the first target until it reaches an id with no rule. For A→B→C with no
                // rule for C, the result is the tinySpot of C's card.
                id = dic[id].nextIds[0];
            } else {
             return   ClientCardData.Instance.GetClientCardCtrl(id).tinySpot;
            }
        }
    }
   
}

public class ClientEvolutionCtrl {
    public int evoNum;
    public int gold;
    public string itemId;
    public int itemNum;
    public string lastId;
    public int cardLevel;

    public string[] nextIds {
        get {
            // The string is split on every read: "p1,p2" gives two ids, and a value with no comma
            // gives a one-element array.
            return lastId.Split(',');
        }
    }

    public string RandowId {
        get {
            // Random.Range with integer bounds excludes the upper bound, so any index from 0 to
            // Length-1 can be drawn.
            int ran = UnityEngine.Random.Range(0, nextIds.Length);
            return nextIds[ran];
        }
    }
}
