/*
 * Loads two MD5-checked int-array tables, one for probabilities and one for prices. GetPro picks a
 * random value for a half-hour time bucket and stores it in PlayerPrefs, so later calls for the
 * same bucket return the same number. Init must set the keys and register the object before
 * LoadConfig runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClientStrengthData : ClientDataBase
{
    private static ClientStrengthData instance;
    private string configKey1;
    private string configKey2;
    /// <summary>
    /// Keyed by a time in whole multiples of 1800. Each array holds a lower and an upper bound used
    /// by GetPro.
    /// </summary>
    public Dictionary<string, int[]> proDic;
    public Dictionary<string, int[]> priceDic;

    private ClientStrengthData()
    {

    }

    public static ClientStrengthData Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new ClientStrengthData();
            }
            return instance;
        }
    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey1 = "strength_probability_md5";
        configKey2 = "strength_price_md5";
    }

    public override void LoadConfig()
    {
        TextAsset configAsset = (TextAsset)InitData.Instance.bundle.Load(configKey1);
        if (!GameTools.MD5Right(configKey1, configAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        proDic = JsonUtil.DeserializeObject<Dictionary<string, int[]>>(configAsset.text);
        TextAsset configAsset2 = (TextAsset)InitData.Instance.bundle.Load(configKey2);
        if (!GameTools.MD5Right(configKey2, configAsset2.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        priceDic = JsonUtil.DeserializeObject<Dictionary<string, int[]>>(configAsset2.text);
        Debug.Log("price" + configAsset2.text);
    }

    public int GetPro(int time)
    {
        // Rounds time down to a multiple of 1800. For example, 4000 has a remainder of 400 and
        // becomes 3600, which is then used as both the PlayerPrefs key and the proDic key.
        int mod = time % 1800;
        time -= mod;
        if (PlayerPrefs.HasKey(time.ToString()))
        {
            return PlayerPrefs.GetInt(time.ToString());
        }
        int[] pros = proDic[time.ToString()];

        // UnityEngine.Random.Range with int arguments excludes the upper bound, so for bounds
        // [10,20] the result is 10 to 19.
        int ran = UnityEngine.Random.Range(pros[0], pros[1]);
        PlayerPrefs.SetInt(time.ToString(), ran);
        return ran;
    }

    public int GetPrices(QuType qu, int level)
    {
        // The key is the QuType's numeric value as a string. Unlike the other level tables, level
        // here is used directly as a 0-based index.
        return priceDic[((int)qu).ToString()][level];
    }




}
