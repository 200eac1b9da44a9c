/*
 * Shows the pet evolve screen for the static petId, which must be set before OpenUI. Opening
 * scales the panel from 0.01 to 1, and closing scales it back. CloseOver hides the manager only
 * when the tween's target is 0.01, which is after a close. Awake subscribes to evolve success,
 * which re-runs the manager's Init.
 */
using UnityEngine;

public class GameUI_GameZhuanShen : GameUI
{
    public static string petId;
    public GameUI_Ctrl_PetReloveManager petManager;
    public TweenScale self;
    public UIButtonMessage back;
	// Use this for initialization
	void Awake ()
    {
        InitCallBack();
	}

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
        Open();
    }

    void Open()
    {
        // Copies the static id into the manager before its Init, then plays the grow tween from
        // the start.
        petManager.petId = petId;
        petManager.Init();
        self.to = new Vector3(1, 1, 1);
        self.from = new Vector3(0.01f, 0.01f, 0.01f);
        self.enabled = true;
        petManager.gameObject.SetActive(true);
        self.Reset();
        self.Play(true);
    }


    public override void InitCallBack()
    {
        GameCards.Instance.gameEvolveCardOKCallBack += ZhuanShenOKCallBack;
    }

    public override void UnitCallBack()
    {
        GameCards.Instance.gameEvolveCardOKCallBack -= ZhuanShenOKCallBack;
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();
    }

    void Close()
    {
        self.from = new Vector3(1, 1, 1);
        self.to = new Vector3(0.01f, 0.01f, 0.01f);
        self.enabled = true;
        self.Reset();
        self.Play(true);
    }

    public void CloseOver()
    {
        // Only the close tween targets 0.01, so finishing an open keeps the manager visible.
        if (self.to.x == 0.01f)
        {
            petManager.gameObject.SetActive(false);
        }
    }

    public void ClickZhuanShen()
    {

    }

    void ZhuanShenOKCallBack(GameCardCtrl card)
    {
        petManager.Init();
    }

    void ZhuanShenErrorCallBack(GameErrorType error)
    {

    }
}
