/*
 * Runs the slot machine scene. It drives the five reels every frame. A spin charges the bet
 * through the LogicSlot singleton, draws the reel results there, hands each reel its symbols and
 * then starts the reels with staggered scroll counts. The pull bar triggers Spin, and each reel
 * reports back through ActionOver when it stops. The bet buttons change the LogicSlot bet and
 * refresh the labels.
 */
using UnityEngine;

public class HxSlotMachine : MonoBehaviour {

    public static HxSlotMachine SM;

    public int StopCount;
    public bool IsChance;

    public bool IsAction;

    public BoxCollider Cover;
    public Reel2D[] SlotReel;
    public Ticker Timer = new Ticker();
    public CoinTank CT;
    public TankCover TC;
    public SlotBar slotbar;
    public SlotMachineMessage SMM;

    public UILabel NowBet;
    public UILabel NowCoin;

	int Bet = 1000;
    public int Times = 1;
   
   

    int Coin = 10000;

    HxSlotMachine()
    {
        // Each construction overwrites the static reference, so Ins returns the instance built
        // most recently.
        SM = this;
    }

    /// <summary>
    /// 獲取老虎機實例
    /// </summary>
    public static HxSlotMachine Ins
    {
        get
        {
            return HxSlotMachine.SM;
        }
    }

	// Use this for initialization
	void Start () {
		OneBet ();
        UpdateUI();
        InitCoinTank();
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.C))
        {
            TC.Close();
        }

        // Reel2D does nothing in its own Update, so the reels move only while this call advances
        // them each frame.
        ScrollProcess();    
	}

    public void ScrollProcess()
    {
        for (int i = 0; i < SlotReel.Length; i++)
        {
            SlotReel[i].UpdateReel();
        }
    }

    public void Spin()
    {
        // CheckCost deducts the stake when it succeeds. When it fails, the message panel is shown
        // with UpdateUI as the callback it runs on hide, and the bar is unlocked so the player can
        // pull again.
        if (HxSingleton<LogicSlot>.Ins.CheckCost()==false)
        {
            SMM.Show(UpdateUI);
            Unlock();
            return;
        }

        // Lock disables the bar's collider so no second spin can start while the reels turn;
        // UpdateUI comes after the deduction so the labels show the new balance.
        Lock();
        UpdateUI();
        CT.UseCoin(HxSingleton<LogicSlot>.Ins.Bet * HxSingleton<LogicSlot>.Ins.Times);
        TC.Open();

        // Results must be drawn and passed to every reel before NormalMode starts them, because a
        // reel writes ResultChips onto its chips during its last three recycles.
        HxSingleton<LogicSlot>.Ins.CheckResult(5);

        SlotReel[0].SetResult(HxSingleton<LogicSlot>.Ins.GetSlotResult[0]);
        SlotReel[1].SetResult(HxSingleton<LogicSlot>.Ins.GetSlotResult[1]);
        SlotReel[2].SetResult(HxSingleton<LogicSlot>.Ins.GetSlotResult[2]);
        SlotReel[3].SetResult(HxSingleton<LogicSlot>.Ins.GetSlotResult[3]);
        SlotReel[4].SetResult(HxSingleton<LogicSlot>.Ins.GetSlotResult[4]);
     
        NormalMode();
    }

    public bool CheckCost()
    {
        if (Coin < (Bet * Times))
        {
            Lock();
			return false;
        }

		//如果次數設為100次
        if (Times == 100)
        {

        }
        else
        {
            Coin -= Bet * Times;
        }

		return true;
    }

    public void NormalMode()
    {
        IsChance = false;

        // The rising counts make the reels stop from left to right; each count is how many chips a
        // reel recycles before it stops.
        SlotReel[0].Go(10);
        SlotReel[1].Go(15);
        SlotReel[2].Go(20);
        SlotReel[3].Go(25);
        SlotReel[4].Go(30);
    }

    public void Lock()
    {
        slotbar.LEDoff();
    }

    public void Unlock()
    {
        slotbar.LEDon();
    }

    public void ActionOver()
    {
        // Each reel calls this once when it stops; the fifth call resets the counter for the next
        // spin.
        StopCount++;

        if (StopCount == 3 && IsChance)
        {
        }

        //所有Reel都轉完
        if (StopCount == 5)
        {
            StopCount = 0;
            GetCoin();
        }
    }

    public void UpdateUI()
    {
        switch(HxSingleton<LogicSlot>.Ins.BetType)
        {
            case LogicSlot.BETTYPE.COIN:
                NowBet.text = "Use: " + HxSingleton<LogicSlot>.Ins.Bet*HxSingleton<LogicSlot>.Ins.Times;
                break;
            case LogicSlot.BETTYPE.GEM:
                NowBet.text = "Use: ◆ x" + HxSingleton<LogicSlot>.Ins.Bet*HxSingleton<LogicSlot>.Ins.Times;
                break;
        }

        NowCoin.text = "C:" + HxSingleton<LogicSlot>.Ins.Coin + "\nG:" + HxSingleton<LogicSlot>.Ins.Gem;
    }

    public void GetCoin()
    {
    }

    public void InitMachine()
    {

    }

    public void InitCoinTank()
    {
        CT.Init(10000);
    }

    public void InitSlotBar()
    {

    }

    public void SlotInfo()
    {

    }

    public void OneBet()
    {
        HxSingleton<LogicSlot>.Ins.SetBet(LogicSlot.BETTYPE.COIN, 20, 10);
        UpdateUI();
    }

    public void TwoBet ()
    {
        HxSingleton<LogicSlot>.Ins.SetBet(LogicSlot.BETTYPE.COIN, 20, 20);
        UpdateUI();
    }

    public void GemBet()
    {
        HxSingleton<LogicSlot>.Ins.SetBet(LogicSlot.BETTYPE.GEM, 50, 1);
        UpdateUI();
    }

}
