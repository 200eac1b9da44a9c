/*
 * Holds two JSON tables read from InitData's bundle: sections keyed to SkillSectionCtrl and
 * materials keyed to SkillMaterialCtrl. Init calls base.Init, registers the object in
 * clientDataList and sets both dictionaries empty, so lookups before LoadConfig find no entries
 * instead of hitting null. LoadConfig replaces both dictionaries with the parsed assets and runs
 * no MD5 check.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientSkillSectionData:ClientDataBase
{
    public static ClientSkillSectionData instance;

    /// <summary>
    /// Both keys are set where they are declared, so LoadConfig does not depend on Init to have set
    /// them.
    /// </summary>
    private string sectionConfigKey = "art_section_md5";
    private string sectionNatureConfigKey = "art_section_nature_md5";

    public Dictionary<string, SkillSectionCtrl> allSkillSectionsDic;

    public Dictionary<string, SkillMaterialCtrl> allMaterialDic;

    private void Awake()
    {

    }

    public static ClientSkillSectionData Ins
    { 
        get 
        {
            if (instance == null)
            {
                instance = new ClientSkillSectionData();
            }

            return instance;
        }
    }
    void Update ()
    {
	
	}

    public override void LoadConfig()
    {
        base.LoadConfig();

        TextAsset sectionAsset = (TextAsset)InitData.Instance.bundle.Load(sectionConfigKey);

        allSkillSectionsDic = JsonUtil.DeserializeObject<Dictionary<string, SkillSectionCtrl>>(sectionAsset.text);

        TextAsset sectionNatureAsset = (TextAsset)InitData.Instance.bundle.Load(sectionNatureConfigKey);
        allMaterialDic = JsonUtil.DeserializeObject<Dictionary<string, SkillMaterialCtrl>>(sectionNatureAsset.text);
    }

    public override void Init()
    {
        base.Init();
        InitData.Instance.clientDataList.Add(this);
        allSkillSectionsDic = new Dictionary<string, SkillSectionCtrl>();
        allMaterialDic = new Dictionary<string, SkillMaterialCtrl>();
    }

}


public class SkillSectionCtrl
{
    public string itemId;
    public int mainCount;
    public int natureCount;
    public int gold;
}

public class SkillMaterialCtrl
{
    public string itemId;
    public string field;
}
