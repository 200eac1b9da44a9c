/*
 * Shows a seven-day sign-in board built from GameSign's state and lets the player sign in for
 * today. Awake subscribes to the sign-in result before it fills the slots. A SignIn call made from
 * Sign therefore reaches SignCallBack, which marks today's slot as signed and shows the rewards.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_GameSign : GameUI
{
    public GameUI_Ctrl_Sign[] signs;
	// Use this for initialization

	void Awake ()
    {
        InitCallBack();
        PlayerUIAnimation();
        Init();
	}

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Destroy(gameObject);
    }

    public void Close()
    {
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
        Destroy(gameObject);
    }

    public override void InitCallBack()
    {
        GameSign.Instance.gameSignOverOKCallBack += SignCallBack;
    }

    public override void UnitCallBack()
    {
        GameSign.Instance.gameSignOverOKCallBack -= SignCallBack;
    }

    public void Init()
    {
        // Assumes exactly seven slot controls and at least seven items. With day 3, slots 1 and 2
        // show as signed, slot 3 is signable and shows as signed only if today's sign flag is set,
        // and slots 4 to 7 are locked.
        for (int i = 0; i < 7; i++)
        {
            GameSignItem item = GameSign.Instance.items[i];
            signs[i].dropId = item.dropId;
            if (GameSign.Instance.day == (i + 1))
            {
                signs[i].canSign = true;
                signs[i].haveSign = GameSign.Instance.sign;
            }
            else if (GameSign.Instance.day > (i + 1))
            {
                signs[i].canSign = true;
                signs[i].haveSign = true;
            }
            else
            {
                signs[i].canSign = false;
                signs[i].haveSign = false;
            }
            signs[i].Init();
        }
    }

    public void Sign(GameObject obj)
    {
        GameSign.Instance.SignIn();
    }

    void SignCallBack(List<GetItemCtrl> list)
    {
        // day counts from 1, so day 3 updates slot index 2; only today's slot changes here.
        signs[GameSign.Instance.day - 1].haveSign = true;
        signs[GameSign.Instance.day - 1].Init();
        GameUI_MainManager.uiManager.OpenGetItem(list, transform);
    }
}
