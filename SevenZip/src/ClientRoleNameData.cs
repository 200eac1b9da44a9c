/*
 * Generates random role names and checks names against a sensitive-word list. LoadConfig reads
 * four bundle texts in order: surnames, male given names and female given names as JSON lists,
 * then the sensitive words as comma-separated plain text. Each text must pass GameTools.MD5Right;
 * a rejection shows the login error dialog, calls InitCallBack and stops, so later lists and the
 * shuffle are skipped. Once all four load, the three name lists are shuffled in place.
 * GetPlayerName then joins a random surname with a random given name, and the keyword methods
 * search the word array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClientRoleNameData : ClientDataBase
{
    private static ClientRoleNameData instance;
    private string configKey_Surname;
    private string configKey_Male;
    private string configKey_Female;
    private string configKey_Sensitive;

    private List<string> data_Surname;
    private List<string> data_Male;
    private List<string> data_Female;
    private string[] data_SensitiveWords;

    private ClientRoleNameData() { }
    public static ClientRoleNameData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientRoleNameData();
            }
            return instance;
        }
    }

    public override void LoadConfig()
    {
        TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey_Surname);
        if (!GameTools.MD5Right(configKey_Surname, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        data_Surname = JsonUtil.DeserializeObject<List<string>>(textAsset.text);

        textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey_Male);
        if (!GameTools.MD5Right(configKey_Male, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        data_Male = JsonUtil.DeserializeObject<List<string>>(textAsset.text);

        textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey_Female);
        if (!GameTools.MD5Right(configKey_Female, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        data_Female = JsonUtil.DeserializeObject<List<string>>(textAsset.text);
        
        textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey_Sensitive);
        if (!GameTools.MD5Right(configKey_Sensitive, textAsset.text))
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        // RemoveEmptyEntries drops the blanks left by doubled or trailing commas, so "a,,b,"
        // yields two words.
        data_SensitiveWords = textAsset.text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

        //随机排序
        int randCount = data_Surname.Count;
        // Each position swaps with an index drawn over the whole list, since the int overload of
        // Random.Range excludes its upper bound. An entry may therefore move more than once or
        // stay where it is.
        for (int i = 0; i < randCount; i++)
        {
            string replace = data_Surname[i];
            int rand = UnityEngine.Random.Range(0, randCount);
            data_Surname[i] = data_Surname[rand];
            data_Surname[rand] = replace;
        }

        randCount = data_Male.Count;
        for (int i = 0; i < randCount; i++)
        {
            string replace = data_Male[i];
            int rand = UnityEngine.Random.Range(0, randCount);
            data_Male[i] = data_Male[rand];
            data_Male[rand] = replace;
        }

        randCount = data_Female.Count;
        for (int i = 0; i < randCount; i++)
        {
            string replace = data_Female[i];
            int rand = UnityEngine.Random.Range(0, randCount);
            data_Female[i] = data_Female[rand];
            data_Female[rand] = replace;
        }
    }

    /// <summary>
    /// A sex equal to SexType.F picks a female given name, and any other value picks a male one.
    /// The surname and given name are joined with no separator, and an empty list makes its lookup
    /// throw.
    /// </summary>
    public string GetPlayerName(int sex, int randSeed)
    {
        //随机姓
        int rand = UnityEngine.Random.Range(0, data_Surname.Count);

        //随机名
        int randName = 0;
        string name;
        if (sex == (int)SexType.F)
        {
            randName = UnityEngine.Random.Range(0, data_Female.Count);
            name = data_Female[randName];
        }
        else
        {
            randName = UnityEngine.Random.Range(0, data_Male.Count);
            name = data_Male[randName];
        }

        return data_Surname[rand] + name;
    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey_Surname = "surname_md5";
        configKey_Male = "male_name_md5";
        configKey_Female = "female_md5";
        configKey_Sensitive = "keywords_md5";
    }

    /// <summary>
    /// Returns the first listed word that appears anywhere in roleName as a substring, in list
    /// order, or string.Empty if none does.
    /// </summary>
    public string CheckSensitiveKeywords(string roleName)
    {
        int length = data_SensitiveWords.Length;
        for (int i = 0; i < length; i++)
        {
            if (roleName.Contains(data_SensitiveWords[i]))
            {
                return data_SensitiveWords[i];
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Replaces every occurrence of each listed word with "***", in list order, so each later word
    /// is matched against text already masked by the earlier ones. Example: the word "bad" turns
    /// "so bad" into "so ***".
    /// </summary>
    public string ResetSensityiveKeyWords(string strValue)
    {
        int length = data_SensitiveWords.Length;
        for (int i = 0; i < length; i++)
        {
            if (strValue.Contains(data_SensitiveWords[i]))
            {
                strValue = strValue.Replace(data_SensitiveWords[i], "***");
            }
        }
        return strValue;
    }
}
