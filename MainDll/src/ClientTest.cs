/*
 * Lazily created singleton that loads one config table. Init adds it to the client data list and
 * sets its key, so it must run before LoadConfig. LoadConfig reads the text asset under that key
 * from the shared bundle, checks its MD5, and parses it as a JSON list of ClientTestCtrl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClientTest : ClientBase
{
    private ClientTest()
    {
     
    }
    private string configKey;//配置文件的key
    
    static ClientTest instance;
    public static ClientTest Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ClientTest();
            }
            return instance;
        }
    }

    //读配置表文件

    public List<ClientTestCtrl> datas;
    //加载数据
    public override void LoadConfig()
    {
        Debug.Log("test config...");
        TextAsset textAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        
        Debug.Log(textAsset.text);

        // When the check fails, datas stays unchanged and an error dialog opens; confirming the
        // dialog bumps the config version and quits.
        if (!GameTools.MD5Right(configKey, textAsset.text))
        {

            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            InitCallBack();
            return;
        }
        //将读取到的数据转换为配置数据
        datas = (List<ClientTestCtrl>) MyJsonConvert.FromJsonToObjT<List<ClientTestCtrl>>(typeof(ClientTestCtrl), textAsset.text);

        Debug.Log("Clt test cnt:"+ datas.Count);
        
    }

    public override void Init()
    {
        InitCltData.Ins.clientDataList.Add(this);
        configKey = "signin_md5";
    }
}
