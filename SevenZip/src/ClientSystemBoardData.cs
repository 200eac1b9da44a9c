/*
 * Loads an MD5-checked table of message templates keyed by type number and fills in their
 * placeholders. GetFinalString looks up a template and replaces tokens #0$, #1$ and so on with the
 * args. For types 1 to 9, it wraps some tokens in bracketed color tags and turns card or equipment
 * ids into names through ClientCardData or ClientEquipment. A final pass fills in whatever tokens
 * are left with the raw args.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClientSystemBoardData : ClientDataBase
{
    private string configKey;
    private static ClientSystemBoardData instance;
    private Dictionary<string, string> datas;

    private ClientSystemBoardData()
    {
    }

    public static ClientSystemBoardData Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new ClientSystemBoardData();
            }
            return instance;
        }
    }

    public override void Init()
    {
        configKey = "announce_md5";
        InitData.Instance.clientDataList.Add(this);
    }

    public override void LoadConfig()
    {
        TextAsset configAsset = (TextAsset)InitData.Instance.bundle.Load(configKey);
        if (!GameTools.MD5Right(configKey , configAsset.text))
        {
            // Unlike the other loaders here, a failed check shows the dialog and returns without
            // calling InitCallBack.
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.CENTER, "Error, please login again");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        // The first and last characters of the asset text are dropped before parsing, so the JSON
        // object must have exactly one extra character on each side.
        string temp = configAsset.text.Substring(1, configAsset.text.Length - 2);
        datas = JsonUtil.DeserializeObject<Dictionary<string, string>>(temp);
    }

    public string GetFinalString(int type, string[] args)
    {
        // An unknown type throws KeyNotFoundException. Types 1 to 6, 8 and 9 read args[0] and
        // args[1]; type 7 also reads args[2].
        string temp = datas[type.ToString()];
        switch (type)
        {
            // Types 1 to 4 are handled the same way: args[0] goes in a [00ff00] tag, and args[1]
            // is a card id whose name goes in a [ff9933] tag.
            case 1:
                temp = temp.Replace("#0$", "[00ff00]" + args[0] + "[-]");
                temp = temp.Replace("#1$", "[ff9933]" +ClientCardData.Instance.GetClientCardCtrl(args[1]).name + "[-]");
                break;
            case 2:
                temp = temp.Replace("#0$", "[00ff00]" + args[0] + "[-]");
                temp = temp.Replace("#1$", "[ff9933]" + ClientCardData.Instance.GetClientCardCtrl(args[1]).name + "[-]");
                break;
            case 3:
                temp = temp.Replace("#0$", "[00ff00]" + args[0] + "[-]");
                temp = temp.Replace("#1$", "[ff9933]" + ClientCardData.Instance.GetClientCardCtrl(args[1]).name + "[-]");
                break;
            case 4:
                temp = temp.Replace("#0$", "[00ff00]" + args[0] + "[-]"); 
                temp = temp.Replace("#1$", "[ff9933]" + ClientCardData.Instance.GetClientCardCtrl(args[1]).name + "[-]");
                break;
            // Types 5 and 6 treat args[1] as an equipment id and differ only in the tag color.
            case 5:
                temp = temp.Replace("#0$", "[00ff00]" + args[0] + "[-]"); 
                temp = temp.Replace("#1$", "[ff9933]" + ClientEquipment.Instance.GetEquipCtrl(args[1]).name + "[-]");
                break;
            case 6:
                temp = temp.Replace("#0$", "[00ff00]" + args[0] + "[-]");
                temp = temp.Replace("#1$", "[cc33cc]" + ClientEquipment.Instance.GetEquipCtrl(args[1]).name + "[-]");
                break;
            case 7:
                // Card names use [cc33cc] for quality 4, [ff9933] for quality 5 and no tag for any
                // other quality. The same rule is applied to args[1] and to args[2].
                temp = temp.Replace("#0$", "[00ff00]" + args[0] + "[-]");
                if (ClientCardData.Instance.GetClientCardCtrl(args[1]).quality == 4)
                {
                    temp = temp.Replace("#1$", "[cc33cc]" + ClientCardData.Instance.GetClientCardCtrl(args[1]).name + "[-]");
                }
                else if (ClientCardData.Instance.GetClientCardCtrl(args[1]).quality == 5)
                {
                    temp = temp.Replace("#1$", "[ff9933]" + ClientCardData.Instance.GetClientCardCtrl(args[1]).name + "[-]");
                }
                else
                {
                    temp = temp.Replace("#1$", ClientCardData.Instance.GetClientCardCtrl(args[1]).name);
                }
                if (ClientCardData.Instance.GetClientCardCtrl(args[2]).quality == 4)
                {
                    temp = temp.Replace("#2$", "[cc33cc]" + ClientCardData.Instance.GetClientCardCtrl(args[2]).name + "[-]");
                }
                else if (ClientCardData.Instance.GetClientCardCtrl(args[2]).quality == 5)
                {
                    temp = temp.Replace("#2$", "[ff9933]" + ClientCardData.Instance.GetClientCardCtrl(args[2]).name + "[-]");
                }
                else
                {
                    temp = temp.Replace("#2$", ClientCardData.Instance.GetClientCardCtrl(args[2]).name);
                }
                break;
            case 8:
                temp = temp.Replace("#0$", "[00ff00]" + args[0] + "[-]");
                if (ClientCardData.Instance.GetClientCardCtrl(args[1]).quality == 4)
                {
                    temp = temp.Replace("#1$", "[cc33cc]" + ClientCardData.Instance.GetClientCardCtrl(args[1]).name + "[-]");
                }
                else if (ClientCardData.Instance.GetClientCardCtrl(args[1]).quality == 5)
                {
                    temp = temp.Replace("#1$", "[ff9933]" + ClientCardData.Instance.GetClientCardCtrl(args[1]).name + "[-]");
                }
                else
                {
                    temp = temp.Replace("#1$", ClientCardData.Instance.GetClientCardCtrl(args[1]).name);
                }
                break;
            case 9:
                temp = temp.Replace("#0$", "[00ff00]" + args[0] + "[-]");
                temp = temp.Replace("#1$", args[1]);
                break;
        }
        // Tokens already replaced above no longer match here, so this pass only fills tokens the
        // switch left alone. For a type outside 1 to 9, every token is filled with plain args.
        for (int i = 0; i < args.Length; i++)
        {
            temp = temp.Replace("#" + i + "$", args[i]);
        }
        return temp;

    }




}
