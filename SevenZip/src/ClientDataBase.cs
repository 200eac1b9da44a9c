/*
 * Base for config holders: Init and LoadConfig are empty hooks to override, and InitCallBack makes
 * the confirm click bump and save the config version, then quit.
 */
using UnityEngine;

public class ClientDataBase {

    public ClientDataBase() {

    }

    public virtual void Init() {

    }

    /// <summary>
    /// 加载数据的虚函数
    /// </summary>
    public virtual void LoadConfig()
    {

    }

    private void ConfirmCallBack() {
        InitData.Instance.configVersion++;
        PlayerPrefs.SetInt(InitData.Instance.configVetKey, InitData.Instance.configVersion);
        PlayerPrefs.Save();
        Debug.Log("Quit");
        Application.Quit();
    }

    public void InitCallBack() {
        // Each call adds one more subscription, so calling it twice runs ConfirmCallBack twice per
        // click.
        GameUI_Confirm.Ins.clickConfirmCallBack += ConfirmCallBack;
    }
}
