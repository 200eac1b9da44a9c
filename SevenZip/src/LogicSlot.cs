/*
 * Holds the player's coin and gem balances and the bet, deducts the stake, fills five reels of
 * three symbols each and scores five fixed pay lines. CheckResult resets the counters and
 * registers the lines once. It then draws results unless a preset was supplied through
 * SetSimulateSlotResult, and runs CheckWin, which builds one ResultLine per pay line.
 */
using System.Collections.Generic;
using UnityEngine;

//用來判斷線路
public class ResultLine
{
    /// <summary>
    /// BetLine gives the row index for each reel, ALine is the run of equal symbols read from the
    /// leftmost reel, and Length is the size of that run.
    /// </summary>
    public int[] BetLine;
    public List<int> ALine = new List<int>();
    public string Result = string.Empty;
   
    public POWER Type;

    public int Length
    {
        get 
        { 
            return this.ALine.Count; 
        }
    }
}

public class LogicSlot : HxSingleton<LogicSlot> {

    public enum BETTYPE
    {
        COIN,
        GEM
    }

    /// <summary>
    /// Each pay line gives, for reels one to five, which of the three rows to read: Line1 reads row
    /// 1, Line2 (all zeros) row 0, Line3 row 2, and Line4 and Line5 bend through the middle reel's
    /// opposite row.
    /// </summary>
    public int[] Line1 = { 1, 1, 1, 1, 1 };
    public int[] Line2 = new int[5];
    public int[] Line3 = { 2, 2, 2, 2, 2 };
    public int[] Line4 = { 0, 1, 2, 1, 0 };
    public int[] Line5 = { 2, 1, 0, 1, 2 };

    //最終的線路陣列
    public List<int[]> BetLineID = new List<int[]>();
    //5個輪帶的結果
    private List<List<int>> ReelResult = new List<List<int>>();
    //計算結果後的線路
    public List<ResultLine> ResultLines = new List<ResultLine>();

    public int WinCount=0;
    public int ChanceCount = 0;
    public int LittleChanceCount = 0;
    public int LoseCount = 0;


    //玩家資訊
    public int Coin = 10000;
    public int MaxCoin = 10000;
    public int Gem = 100;
    public int MaxGem = 100;


    public bool IsInit=false;
    public bool HaveInputResult=false;

    public int Bet=1;
    public int Times=1;
    public BETTYPE BetType;

    public LogicSlot()
    {

    }


    public void Init()
    {
        if (IsInit == false)
        {
           
            // The flag keeps repeated CheckResult calls from adding the five lines again.
            IsInit = true;
            BetLineID.Add(Line1);
            BetLineID.Add(Line2);
            BetLineID.Add(Line3);
            BetLineID.Add(Line4);
            BetLineID.Add(Line5);
        }
    }

    //從最左邊的開始看起 若是前面三個皆相同則符合
    //判斷
    //全部5個得一次Win
    //連續4個得一次機會
    //連續3個得一次機會
    //連續少於3個則為Lose


    public void CheckResult(int Count)
    {
        //结果
        WinCount = 0;
        ChanceCount = 0;
        LoseCount = 0;

        Init();

        SimulateSlotResult(Count);

        //getresult
        CheckWin();

        Debug.Log("WinCount: " + WinCount
            + " ChanceCount: " + ChanceCount
            + " LoseCount: " + LoseCount);
    }

	//外部呼叫決定輪帶結果
    public void SetSimulateSlotResult(List<List<int>> InputResult)
    {
        HaveInputResult=true;
        // The caller's list is kept by reference, so a later random draw clears and refills that
        // same list.
        ReelResult=InputResult;
    }

	//模擬輪帶結果
    public void SimulateSlotResult(int ReelCount)
    {
        //若為true 表示輪帶結果已經是直接輸入的
        if (HaveInputResult)
        {
            // A preset result is used for one round only; clearing the flag makes the next round
            // draw at random again.
            HaveInputResult=false;
            return;
        }

        ReelResult.Clear();
            
		//5組輪帶
        for (int i = 0; i < ReelCount; i++)
        {
            List<int> Chips = new List<int>();

			//3個圖
            for (int j = 0; j < 3; j++)
            {
                int ran = Common.RandomValue(7);
                Chips.Add(ran);
            }

            ReelResult.Add(Chips);
        }
    }
        
    public List<List<int>> GetSlotResult
    {
        get { return this.ReelResult; }
    }


    //檢查線路
    public void CheckWin()
    {
        ResultLines.Clear();

        //5根線
        for (int i = 0; i < this.BetLineID.Count; i++)
        {
            ResultLine TempLine = new ResultLine();

            //線路上有幾個數字
            for (int j = 0; j < this.BetLineID[i].Length; j++)
            {
                 // Example with Line4 {0,1,2,1,0}: the symbols read are ReelResult[0][0], [1][1],
                 // [2][2], [3][1] and [4][0]; if these are 4,4,4,2,4 the run breaks at the fourth
                 // reel with ALine holding three 4s, which scores LittleChance.
                 TempLine.BetLine=BetLineID[i];

                //將線路的第一個數字放進去
                if (TempLine.ALine.Count<1)
                {
                    TempLine.Type=(POWER)ReelResult[j][BetLineID[i][j]];

                    TempLine.ALine.Add(ReelResult[j][BetLineID[i][j]]);
                }
                //兩個數字相同放進線路暫存器
                else if (ReelResult[j][BetLineID[i][j]] == TempLine.ALine[TempLine.ALine.Count - 1])
                {
                    TempLine.ALine.Add(ReelResult[j][BetLineID[i][j]]);
                }
                //數字不同直接跳出
                else
                {
                    break;
                }
            }

            //結果
            //5個數字相同得一次Win
            if (TempLine.Length == 5)
            {
                // A full run of five counts both as a win and as a chance.
                WinCount++;
                ChanceCount++;
                TempLine.Result="Win";
            }

            //4個有相同就得到一次機會
            if (TempLine.Length == 4)
            {
                ChanceCount++;
                TempLine.Result="Chance";
            }

            if (TempLine.Length == 3)
            {
                ChanceCount++;
                TempLine.Result="LittleChance";
            }

            //沒3個算Lose
			if (TempLine.Length <= 2)
            {
                // Runs of one or two count as a loss, including a first-reel symbol that the
                // second reel does not match.
                LoseCount++;
                TempLine.Result="Lose";
            }

            ResultLines.Add(TempLine);

        }
    }

    public void CreateBetLine()
    {
        if (BetLineID.Count == 0)
        {
            BetLineID.Add(Line1);
            BetLineID.Add(Line2);
            BetLineID.Add(Line3);
            BetLineID.Add(Line4);
            BetLineID.Add(Line5);
        }
    }

    public void InitBet()
    {
        
    }

    public void SetBet(BETTYPE Type,int bet,int times)
    {
        // The stake used by CheckCost and shown on the machine's labels is bet times times; for
        // example SetBet(COIN, 20, 10) makes a 200-coin stake.
        this.BetType=Type;
        this.Bet=bet;
        this.Times=times;
    }

    //扣錢前檢查是否為0
    public bool CheckLeft()
    {
        switch(this.BetType)
        {
            case BETTYPE.COIN:
                // This tests only for an empty balance, not whether the balance covers the stake
                // as CheckCost does.
                if (Coin <= 0)
                {
                    return false;
                }
                break;
            case BETTYPE.GEM:
                if (Gem <=0)
                {
                    return false;
                }
                break;
        }

        return true;
    }

    public bool CheckCost()
    {
		switch(this.BetType)
        {
            case BETTYPE.COIN:
                // Example: with 10000 coins and a 200 stake, Coin drops to 9800; a balance below
                // the stake returns false and deducts nothing.
                if (Coin < (Times*Bet))
                {
                    return false;
                }

                Coin-= Times*Bet;
                break;
            case BETTYPE.GEM:
                // With the 50-gem stake set by GemBet and the starting 100 gems, two spins succeed
                // and the third returns false.
                if (Gem < (Times*Bet))
                {
                    return false;
                }

                Gem -= Times * Bet;
                break;
        }

		return true;
    }

}
