/*
 * Base for client config loaders: subclasses override Init and LoadConfig, and InitCallBack hooks
 * the confirm dialog so confirming bumps the stored config version and quits.
 */
using UnityEngine;

public class ClientBase
{
	public ClientBase()
	{
	}
    public virtual void Init()
    { 
        
    }
    public virtual void LoadConfig()
    {
       
    }
    private void ConfirmCallBack()
    {
        InitData.Instance.configVersion ++;
        PlayerPrefs.SetInt(InitData.Instance.configVetKey, InitData.Instance.configVersion);
        PlayerPrefs.Save();
        Debug.Log("Quit");
        Application.Quit();
    }
    
    public void InitCallBack()
    {
        
        GameUI_Confirm.Ins.clickConfirmCallBack += ConfirmCallBack;
    }
}
