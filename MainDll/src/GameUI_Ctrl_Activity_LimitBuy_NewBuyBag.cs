/*
 * Drives a quantity-and-cost panel for buying a bundle. Init sets the unit price and a count of 1,
 * and the four step handlers and OnSubmit rewrite the total label as price times count. The count
 * lives only in the input text, so every handler parses it again instead of keeping its own copy.
 * Buy checks the count and the player's gems, sends the count with GameNewActivity.GameOPGroupBuy
 * and closes the panel through GameUI_Ctrl_Activity_NewLimiBuy. Init has to run before the other
 * handlers, because until then price is zero and every total shows 0.
 */
using UnityEngine;

public class GameUI_Ctrl_Activity_LimitBuy_NewBuyBag : GameUIbase
{
    //单例
    static GameUI_Ctrl_Activity_LimitBuy_NewBuyBag ins;
    private GameUI_Ctrl_Activity_LimitBuy_NewBuyBag() { }

    /// <summary>
    /// Creates the instance once and stores it in MonoManager.Ins.methodctorDic under the class
    /// name. Later reads, and a fresh static field, reuse the stored object instead of building a
    /// second one.
    /// </summary>
    public static GameUI_Ctrl_Activity_LimitBuy_NewBuyBag Ins
    {
        get
        {
            if (ins == null)
            {
                string str = "GameUI_Ctrl_Activity_LimitBuy_NewBuyBag";
                object o = null;
                if (MonoManager.Ins.methodctorDic.TryGetValue(str, out o))
                {
                    ins = (GameUI_Ctrl_Activity_LimitBuy_NewBuyBag)o;
                }
                else
                {
                    ins = new GameUI_Ctrl_Activity_LimitBuy_NewBuyBag();
                    MonoManager.Ins.methodctorDic.Add(str, ins);
                }
            }

            return ins;
        }
    }

    /// <summary>
    /// Unit price given to Init. Every total is price times count: with price 50, AddTen from 1
    /// gives a count of 11 and a total of 550.
    /// </summary>
    int price;
    private static GameObject mself = null;

    #region UI

    public UILabel mPrice { get { return uicompent.GetUILabel("LabelPrice"); } }
    public UIInput mCountInput { get { return uicompent.GetUIInput("Input"); } }

    #endregion

    #region base
    public override void InitUI(GameObject obj)
    {
        base.InitUI(obj);
        mself = obj;
    }
    #endregion

    public void Init(int _price)
    {
        mCountInput.text = "1";
        price = _price;
        mPrice.text = price.ToString();
    }

    public void Reduce(GameObject go)
    {
        // The count stops at zero, so from 0 it stays 0 and the total shows 0.
        int count = int.Parse(mCountInput.text);
        if (count > 0)
            count -= 1;
        mCountInput.text = count.ToString();

        int _price = price * count;
        mPrice.text = _price.ToString();
    }

    public void ReduceTen(GameObject go)
    {
        int count = int.Parse(mCountInput.text);
        // Counts below ten drop to zero instead of going negative: 7 becomes 0, not -3.
        if (count >= 10)
            count -= 10;
        else
            count = 0;
        mCountInput.text = count.ToString();

        int _price = price * count;
        mPrice.text = _price.ToString();
    }

    public void Add(GameObject go)
    {
        int count = int.Parse(mCountInput.text);
        count += 1;
        mCountInput.text = count.ToString();

        int _price = price * count;
        mPrice.text = _price.ToString();
    }

    public void AddTen(GameObject go)
    {
        int count = int.Parse(mCountInput.text);
        count += 10;
        mCountInput.text = count.ToString();

        int _price = price * count;
        mPrice.text = _price.ToString();
    }

    /// <summary>
    /// The cost is computed from the unit price and the quantity in the field.
    /// For example, a price of 50 with 3 items gives 150.
    /// </summary>
    public void Buy(GameObject go)
    {
        int count;
        // Text that is not a number goes to OnSubmit, which warns and resets the count to 1. No
        // purchase is sent.
        if (!int.TryParse(mCountInput.text, out count))
        {
            OnSubmit(go);
            return;
        }
        // A typed count of 0 or less is rejected with a message dialog, and nothing is sent.
        if (count < 1)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "数量不能小于1");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        int _price = price * count;
        // The total is checked against the player's gems: 4 items at 30 cost 120, which is refused
        // with 100 gems.
        if (_price > GamePlayer.Instance.data.gem)
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "钻石不足");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        // Only the count goes into the request. The total computed here is used for the gem check
        // alone.
        GameNewActivity.Instance.GameOPGroupBuy(count);

        GameUI_Ctrl_Activity_NewLimiBuy.Ins.CloseBuyItem(null);
    }

    public void OnSubmit(GameObject go)
    {
        int count;
        // Valid text keeps the typed count and only updates the total label.
        if (int.TryParse(mCountInput.text, out count))
        {
            int _price = price * count;
            mPrice.text = _price.ToString();
        }
        else
        {

            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, "請輸入數字");
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            // Falls back to one item at the unit price so the field and the label agree again.
            count = 1;
            mCountInput.text = "1";
            mPrice.text = price.ToString();
        }
    }
}
