/*
 * Loads the capture field levels and the capturable pet table, then groups pet card ids by the
 * zones they may appear in. Init sets both keys and registers the singleton. LoadConfig checks
 * each asset with GameTools.MD5Right; a failed check shows a confirm dialog, calls InitCallBack
 * and returns before the zone lists are built. GetPetClientId maps a card id back to its table
 * key.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientPetCaptrue : ClientDataBase
{
    string configKey_Field;
    string configKey_Pet;
    private static ClientPetCaptrue instance;
    public List<ClientPetCaptrueFieldCtrl> data_Field;
    public Dictionary<string, ClientCaptrueMonsterCtrl> data_Monster;
    public List<string> pet_Margin;
    public List<string> pet_Middle;
    public List<string> pet_Deep;

    private ClientPetCaptrue()
    {

    }

    public static ClientPetCaptrue Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientPetCaptrue();
            }
            return instance;
        }
    }

    public override void LoadConfig()
    {
        TextAsset asset = (TextAsset)InitData.Instance.bundle.Load(configKey_Field);
        if (!GameTools.MD5Right(configKey_Field, asset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            this.InitCallBack();
            return;
        }
        data_Field = JsonUtil.DeserializeObject<List<ClientPetCaptrueFieldCtrl>>(asset.text);

        asset = (TextAsset)InitData.Instance.bundle.Load(configKey_Pet);
        if (!GameTools.MD5Right(configKey_Pet, asset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            this.InitCallBack();
            return;
        }
        data_Monster = JsonUtil.DeserializeObject<Dictionary<string, ClientCaptrueMonsterCtrl>>(asset.text);

        // The zone lists are rebuilt from scratch on every load, so repeated loads do not
        // duplicate entries.
        pet_Margin = new List<string>();
        pet_Middle = new List<string>();
        pet_Deep = new List<string>();
        foreach (var one in data_Monster.Values)
        {
            // The flags are checked independently, so a pet with isMargin 1 and isDeep 1 appears
            // in both the margin and deep lists; a flag of zero or less excludes it from that
            // list.
            if (one.isMargin > 0)
            {
                pet_Margin.Add(one.cardId);
            }
            if (one.isMiddle > 0)
            {
                pet_Middle.Add(one.cardId);
            }
            if (one.isDeep > 0)
            {
                pet_Deep.Add(one.cardId);
            }
        }
    }

    public override void Init()
    {
        configKey_Field = "catch_field_md5";
        configKey_Pet = "catch_pet_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    public string GetPetClientId(string cardId)
    {
        // A linear reverse lookup: the first key whose row has this cardId wins, and no match
        // returns an empty string rather than null.
        foreach (string clientId in data_Monster.Keys)
        {
            if (data_Monster[clientId].cardId.Equals(cardId))
            {
                return clientId;
            }
        }
        return string.Empty;
    }
}
