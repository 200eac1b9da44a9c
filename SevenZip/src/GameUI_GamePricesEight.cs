/*
 * A reward screen that shows its first child on open. On close it releases its atlas and the award
 * manager before destroying itself and unloading unused assets. ClickClose clears the award
 * manager's data first, then closes, and also closes GameUI_TotalHuoDong.Ins when that screen
 * exists.
 */
using UnityEngine;
using System;

public class GameUI_GamePricesEight : GameUI
{ 
    public static GameUI_GamePricesEight instance;


    void Awake()
    {
        instance = this;
        PlayerUIAnimation();
    }

    void Release()
    {
        GameUI_Ctrl_EightAwardManager.instance.Release();
    }
    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        // The open animation plays in Awake and again on every OpenUI.
        PlayerUIAnimation();
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        GameTools.ReleaseAtlas(this.gameObject);
        Release();
        Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void ClickClose()
    {
        GameUI_Ctrl_EightAwardManager.instance.ClearData();
        CloseUI(GameUIType.NONE);
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
    }
    public override void Init()
    {
        base.Init();
    }
    private void TestHandler(Response res)
    {

    }
}
