/*
 * Singleton whose Init only stores its config key, plus ClientResCtrl, a resource record with
 * type, id, version and size fields.
 */
using UnityEngine;

public class ClientResData : ClientDataBase
{
    private string configKey;

    private ClientResData() { }
    private static ClientResData instance;
    public static ClientResData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientResData();
            }
            return instance;
        }
    }

    public override void Init()
    {
        //浮空城塔怪物配置表
        configKey = "tower_monster_md5";
    }
}

public class ClientResCtrl
{
    public int resType;
    public string id;
    public int ver;
    public int resSize;
}
