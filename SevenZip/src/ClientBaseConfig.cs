/*
 * Lazily created singleton for the general game config. Init registers it with the init data list
 * and sets its key, and LoadConfig reads the matching text asset from the shared bundle, checks
 * its MD5 and deserializes it into data. The query methods read data together with gacha, player
 * and training state held by other singletons, so they assume LoadConfig has succeeded.
 */
using UnityEngine;

public class ClientBaseConfig : ClientDataBase {
    private string configKey;
    private static ClientBaseConfig instance;

    public ClientBaseConfigCtrl data;

    private ClientBaseConfig()
    {
    }
    public static ClientBaseConfig Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientBaseConfig();
            }
            return instance;
        }
    }

    public override void LoadConfig()
    {
        TextAsset temp = (TextAsset)InitData.Instance.bundle.Load(configKey);
        // A checksum mismatch shows a login-again dialog, runs InitCallBack and leaves data
        // unassigned.
        if (!GameTools.MD5Right(configKey, temp.text))
        {

            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }

        data = JsonUtil.DeserializeObject< ClientBaseConfigCtrl>(temp.text);

    }

    public override void Init()
    {
        InitData.Instance.clientDataList.Add(this);
        configKey = "game_md5"; 
    }

    /// <summary>
    /// For NORMAL, while the player's count is below garcha_10_times, a positive leftTime gives
    /// PayCd and otherwise Free; with a limit of 5 and a count of 5 the difference is 0, giving
    /// PayNoChance. GOOD and GREAT have no count limit and depend only on leftTime, and any other
    /// type yields PayNoChance.
    /// </summary>
    public PetGachaState GetGachaState(GachaType _type)
    {
        switch (_type)
        {
            case GachaType.NORMAL:
                int temp = Instance.data.garcha_10_times - GameGacha.Instance.datas[GachaType.NORMAL].count;
                if (temp> 0)
                {
                    if (GameGacha.Instance.datas[_type].leftTime > 0)
                    {
                        return PetGachaState.PayCd;
                    }
                    else
                    {
                        return PetGachaState.Free;
                    }
                }
                return PetGachaState.PayNoChance;
             
            case GachaType.GOOD:
            case GachaType.GREAT:
            if (GameGacha.Instance.datas[_type].leftTime > 0)
            {
                return PetGachaState.PayCd;
            }
            else
            {
                return PetGachaState.Free;
            }
            
        }
        return PetGachaState.PayNoChance;

    }

    /// <summary>
    /// 是否可以开启
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool IfCanOpen(int index)
    {
        // A slot is unlockable once the player's level reaches the configured level for this
        // index; index must lie within educate_open_level.
        int needLevel = Instance.data.educate_open_level[index];
        if (GamePlayer.Instance.data.playerLevel >= needLevel)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 是否已经开启
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool IfHasOpen(int index)
    {
        // Slot 0 always counts as opened; other slots count as opened when the server educate data
        // holds a trainer at that index.
        if (index == 0)
        {
            return true;
        }
        else if (ServerEducate.Instance.trainers[index] !=null)
        {
            return true;
        }
        return false;
    }
}
