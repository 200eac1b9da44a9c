/*
 * Runs a gem slot machine. Slot checks the usage limit and CanSlot, starts the animation and asks
 * GameActivities to spin. SlotCallBack receives the prize and gives each of five reels one digit
 * of it. When reel 0 reports that it has stopped, SlotStop shows the prize and refreshes the cost
 * labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUI_Slot : GameUI {

    public UILabel needGem;
    public UILabel allGems;
	public GameObject hide;

    public Animator animation;

    public int gem;

    public GameUI_Ctrl_Slot[] slots;

    // Use this for initialization
    void Start()
    {
        Init();
        InitCallBack();
    }

    public override void OpenUI(GameUIType _type)
    {
        base.OpenUI(_type);
    }

    public override void CloseUI(GameUIType type)
    {
        Destroy(gameObject);
    }

    public void Close()
    {
        CloseUI(GameUIType.NONE);
        if (GameUI_TotalHuoDong.Ins != null)
        {
            GameUI_TotalHuoDong.Ins.Close();
        }
    }

    public override void InitCallBack()
    {
        GameActivities.Instance.gameSlotCallBack += SlotCallBack;
        slots[0].gameSlotStop += SlotStop;

    }

    public override void UnitCallBack()
    {
        GameActivities.Instance.gameSlotCallBack -= SlotCallBack;
        slots[4].gameSlotStop -= SlotStop;
    }

    public override void Init()
    {
        base.Init();
        foreach (GameUI_Ctrl_Slot li in slots)
        {
            li.Init();
        }
        // needGem reads MAX in red once slotmachineUsedTime reaches the configured maximum.
        // Otherwise it shows the next cost: green when affordable, red when not (for example, cost
        // 50 with 40 gems is red).
        if (GameActivities.Instance.slotmachineUsedTime == ClientBaseConfig.Instance.data.GetSlotMaxCount())
        {
            needGem.text = "MAX";
            needGem.color = Color.red;
        }
        else
        {
            needGem.text = GameActivities.Instance.SlotGem.ToString();
            if (GameActivities.Instance.SlotGem <= GamePlayer.Instance.data.gem)
            {
                needGem.color = Color.green;
            }
            else
            {
                needGem.color = Color.red;
            }
        }
        allGems.text = GamePlayer.Instance.data.gem.ToString();
    }

    public override void RefeashUI()
    {
        base.RefeashUI();
    }

    public void Slot()
    {
        //开始摇动
        if (GameActivities.Instance.slotmachineUsedTime == ClientBaseConfig.Instance.data.GetSlotMaxCount())
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_218));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
            return;
        }
        if (GameActivities.Instance.CanSlot)
        {
            // The first spin enables the Animator, and each later spin flips applyRootMotion. The
            // hide object stays active until SlotStop.
            if (!animation.enabled)
            {
                animation.enabled = true;
            }
            else if (animation.applyRootMotion)
            {
                animation.applyRootMotion = false;
            }
            else
            {
                animation.applyRootMotion = true;
            }
            GameActivities.Instance.Slot();
            hide.SetActive(true);
        }
        else
        {
            GameUI_Con_Other_Confirm.Ins.SetConfirm(GameConfirmType.SHOW, ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_219));
            GameUI_Con_Other_Confirm.Ins.InstanceUIObj();
        }
    }

    public void SlotCallBack(int _gem)
    {
        gem = _gem;
        // Reel i shows the digit at place 5 - i, so reel 0 gets the ten-thousands digit; slots
        // needs at least five entries.
        for (int i = 0; i < 5; i++)
        {
            slots[i].target = Check(gem, 5-i);
            slots[i].Init();
            slots[i].Run();
        }

    }

    public void SlotStop(int index)
    {
        // Fires from reel 0's gameSlotStop. Shows the prize as a single gem item, then repeats
        // Init's cost-label logic against the updated counts.
        List<GetItemCtrl> items = new List<GetItemCtrl>();
        GetItemCtrl ctrl = new GetItemCtrl();
        ctrl.count = gem;
        ctrl.itemName = ClientLanguageData.Instance.GetLanguage(GameLanguage.LANG_51);
        ctrl.icon = HxSingleton<HxIO>.Ins.LoadOther("gem");
        items.Add(ctrl);
        GameUI_MainManager.uiManager.OpenGetItem(items, transform);

        if (GameActivities.Instance.slotmachineUsedTime == ClientBaseConfig.Instance.data.GetSlotMaxCount())
        {
            needGem.text = "MAX";
            needGem.color = Color.red;
        }
        else
        {
            needGem.text = GameActivities.Instance.SlotGem.ToString();
            if (GameActivities.Instance.SlotGem <= GamePlayer.Instance.data.gem)
            {
                needGem.color = Color.green;
            }
            else
            {
                needGem.color = Color.red;
            }
        }
        allGems.text = GamePlayer.Instance.data.gem.ToString();
		hide.SetActive (false);
    }

    public int Check(int arg,int count)
    {
        // Returns the digit count places from the right, or 0 when the number is shorter. For
        // 1234: count 5 gives 0, count 4 gives 1 and count 1 gives 4, so the reels read 0 1 2 3 4.
        string target = arg.ToString();
        if (target.Length >= count)
        {
            return int.Parse(target.Substring(target.Length - count, 1));
        }
        else
        {
            return 0;
        }
    }
}
