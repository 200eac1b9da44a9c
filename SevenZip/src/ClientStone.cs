/*
 * Loads per-stone level tables and a probability table, both MD5-checked, and turns levels and
 * experience into values. Each stone id maps to an array in which entry i describes level i+1.
 * Because of that, most getters index with level-1, and GetNeedExp compares neighbouring entries.
 * Init must set the keys and register the singleton before LoadConfig runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClientStoneData : ClientDataBase
{
    private static ClientStoneData instance;
    private string configKey1;
    private string configKey2;
    private string configKey3;
    /// <summary>
    /// Per stone id, an array of level entries; entry 0 is level 1.
    /// </summary>
    public Dictionary<string, ClientStoneAttributeCtrl[]> datasAttribute;
    public Dictionary<string, int[]> datasProbability;

    private ClientStoneData()
    {

    }

    public static ClientStoneData Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new ClientStoneData();
            }
            return instance;
        }
    }
    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey1 = "stone_md5";
        configKey2 = "stone_probability_md5";
    }

    public override void LoadConfig()
    {
        TextAsset configAsset = (TextAsset)InitData.Instance.bundle.Load(configKey1);
        // On a failed MD5 check, the dialog is shown, InitCallBack runs and loading stops, so
        // datasProbability stays unset when the first table fails.
        if (!GameTools.MD5Right(configKey1, configAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        Debug.Log(configAsset.text);
        datasAttribute = JsonUtil.DeserializeObject<Dictionary<string, ClientStoneAttributeCtrl[]>>(configAsset.text);
        TextAsset configAsset2 = (TextAsset)InitData.Instance.bundle.Load(configKey2);
        if (!GameTools.MD5Right(configKey2, configAsset2.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        Debug.Log(configAsset2.text);
        datasProbability = JsonUtil.DeserializeObject<Dictionary<string, int[]>>(configAsset2.text);
    }

    public ClientStoneAttributeCtrl GetStoneCtrl(string id, int level)
    {
        // Level is 1-based. A missing id makes the Dictionary indexer throw KeyNotFoundException.
        return datasAttribute[id][level-1];
    }

    public int GetNeedExp(string id, int level)
    {
        // With a table of 3 entries, a level of 3 or more counts as maxed and returns
        // int.MaxValue, so no further step is reachable.
        if (level >= datasAttribute[id].Length)
        {
            return int.MaxValue;
        }
        // For example, exps [0,100,250] at level 2 gives 250-100 = 150, the experience needed to
        // go from level 2 to level 3.
        return datasAttribute[id][level].exp - datasAttribute[id][level - 1].exp;
    }

    public int GetLevel(string id, int exp)
    {
        // Returns the first index whose exp is greater than the given exp. With exps [0,100,250]
        // and exp 120, index 2 is the first greater entry, so the result is level 2. With exp 300,
        // no entry is greater and the result is 3, the table length.
        for (int i = 0; i < datasAttribute[id].Length; i++)
        {
            if (datasAttribute[id][i].exp > exp)
            {
                return i;
            }
        }
        return datasAttribute[id].Length;
    }

    public int GetAllExp(string id, int level)
    {
        var exps = datasAttribute[id];
        if (level - 1 < exps.Length)
        {
            return exps[level-1].exp;
        }
        // A level past the end of the table returns this fixed total instead of reading past the
        // array.
        return 1000000;
    }
    

    public int GetAddAttributeValue(string id, int level)
    {
        return datasAttribute[id][level-1].val;

    }

    public string GetAddAttributeInfo(string id)
    {
        // The label depends only on the type of the first entry. A type not listed here gives an
        // empty string.
        switch (datasAttribute[id][0].type)
        {
            case (int)GameProType.ARTIFICE:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_3)+":";
            case (int)GameProType.INTELLIGENCE:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_2)+":";
            case (int)GameProType.MDEF:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_14) + ":";
            case (int)GameProType.PDEF:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_13) + ":";
            case (int)GameProType.STRENGTH:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_1) + ":";
            case (int)GameProType.PSTRIKE:
                return ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_12) + ":";
            default:
                return string.Empty;
        }
    }

    public ClientStoneAttributeCtrl GetFirstStoneData(string id)
    {
        // Unlike the other getters, this returns null for an unknown id instead of throwing.
        if (datasAttribute.ContainsKey(id))
        {
            return datasAttribute[id][0];
        }
        return null;
    }

}

public class ClientStoneAttributeCtrl
{
    public int quality; // Quality Color
    public int val;  //Value
    public string stoneid; //ID
    public string typestr; //Type String
    public int gravel;  //Refined Gravel
    public int type;  //PROP TYPE(enum GameProType)
    public string icon;  //Icon
    public int level; //等级
    public int exp;
    public string name;
    public string desc;
}
