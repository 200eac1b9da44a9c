/*
 * Runs the monthly pay card screen. On Start, GameUI_PayCard takes entry 1 of the server pay-card
 * list and marks it in use when heaptime is above 0, then GameUI_Ctrl_PayCard sets its buttons.
 * While the card is in use, the get button shows unless today's reward was already taken, in which
 * case the tag shows instead. With no days left, the buy button shows, and clicking it requests an
 * order through the SDK.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameUI_Ctrl_PayCard : MonoBehaviour
{
    public GameObject btn_get;
    public GameObject btn_buy;

    public PayCardType type;

    public bool beUse;

    public PayCardCtrl ctrl;

    public UILabel day;

    public UISprite tag;

    public void Init()
    {
        tag.enabled = false;
        if (beUse)
        {
            btn_get.SetActive(true);
            if (ServerMall.Instance.payCard.todayWasUsing)
            {
                btn_get.SetActive(false);
                tag.enabled = true;
            }
        }
        else
        {
            btn_get.SetActive(false);
        }

        // heaptime is shown as the number of days left. The buy button is offered only when it is
        // 0 or below.
        if (ctrl.heaptime > 0)
        {
            btn_buy.SetActive(false);
            day.text = ctrl.heaptime.ToString();
        }
        else
        {
            btn_buy.SetActive(true);

            day.text = "0";
        }
    }

    /// <summary>
    /// This drops the references to the buttons and the tag. Init uses all three, so it must not
    /// run after Clear.
    /// </summary>
    public void Clear()
    {
        btn_get = null;
        btn_buy = null;
        tag = null;
    }

    public void ClickGet()
    {
        UsePayCard();
    }

    private void UsePayCard()
    { 
        ServerMall.Instance.UsePayCard();
    }

    public void UsePayCardCallBack(List<GameDropCtrl> list)
    { 
        // The drops from using the card are shown under this card's parent transform.
        GameTools.ShowDrops(list, this.transform.parent);
    }

    public void ClickBuy()
    { 
        SDKPackage package = new SDKPackage();
        package.InitOrderPackage();
        package.payTitle = "30元月卡";
        package.payType = PayCardType.MONTH;
        SDKServer.Ins.SDKRequestOrderId(package);
    }
}

public class GameUI_PayCard : GameUI
{
    /// <summary>
    /// Awake sets this, so it refers to the most recently created screen.
    /// </summary>
    public static GameUI_PayCard Ins;

    public GameUI_Ctrl_PayCard month;

    void Awake()
    {
        Ins = this;
    }

    void Start()
    {
        Init();
    }

    public override void Init()
    {
        // beUse follows heaptime: with any days left the card counts as in use, and with none it
        // offers the buy button.
        month.ctrl = ServerMall.Instance.payCard.payCardList[1];
        if (month.ctrl.heaptime > 0)
        {
            month.beUse = true;
        }
        else
        {
            month.beUse = false;
        }
        month.Init();
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    public override void CloseUI(GameUIType type)
    {
        Close();
    }

    public override void InitCallBack()
    {
        base.InitCallBack();
    }

    public override void UnitCallBack()
    {
        base.UnitCallBack();
    }

    public void ClickClose()
    {
        CloseUI(GameUIType.NONE);
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    private void Close()
    {
        Destroy(this.gameObject);
    }

    public void ClickBuy()
    {
        // This only closes the screen; placing the order goes through the card's own ClickBuy.
        CloseUI(GameUIType.NONE);
    }
}
