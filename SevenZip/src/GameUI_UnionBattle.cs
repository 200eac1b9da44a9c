/*
 * Guild battle panel with no setup of its own. Closing it destroys its game object, and ClickClose
 * also closes the guild activity panel when one exists.
 */
using UnityEngine;

public class GameUI_UnionBattle :GameUI {

    void Awake()
    { }
    // Use this for initialization
    void Start()
    {
        Init();
        InitCallBack();
        PlayerUIAnimation();
    }

    public override void Init()
    { }

    public override void InitCallBack()
    { }
    public override void UnitCallBack()
    { }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
		if (GameUI_UnionHuodong.Ins != null) {
			GameUI_UnionHuodong.Ins.Close();
		}
    }

    public override void CloseUI(GameUIType type)
    {
        base.CloseUI(type);
        Close();
    }

    private void Close()
    {
        Destroy(this.gameObject);
    }

}
