using UnityEngine;

[ExecuteInEditMode]
public class CoinTank : MonoBehaviour {

    public GameObject TankRoot;
    public UISprite[] Tank;
    public SmoothMove MovePart;

    private int Coin = 30;

    public int MaxCoin;
    public int NowCoin;

    private Vector3 Range = new Vector3(0,-7,0);

	private int Sum;
    public int Cell;
	// Use this for initialization
	void Start () {


	}

    public void Init(int CoinCount)
    {
        // Cell is the number of coins one tank step stands for; with the 30 divisor, Init(10000)
        // gives Cell = 333. A CoinCount below 30 still gives Cell one, so the divisions in UseCoin
        // stay valid.
        Cell = Mathf.Max(1, CoinCount / Coin);

        Tank = TankRoot.GetComponentsInChildren<UISprite>();

        // Each sprite's depth is set to its own index, so the later children draw above the
        // earlier ones.
        for (int i = Tank.Length - 1; i >= 0; i--)
        {
            Tank[i].depth = i;
            Tank[i].spriteName = "Coin_3";
        }

        MaxCoin = CoinCount;
        NowCoin = CoinCount;
    }

    public void AddCoin(int CoinCount)
    {

    }

    public void UseCoin(int Count)
    {
        int Move = 0;

        // Sum carries the spent coins that have not yet made a whole tank step, so small bets add
        // up across calls.
        NowCoin -= Count;
		Sum += Count;

        //扣錢小於1個或著花的錢大於1個
        if (Sum % Cell > 0 || Sum >= Cell)
        {
            // With Cell = 333 and a spend of 200 then 200, Sum becomes 400, Move is 1 and Sum
            // keeps 67.
            Move = Sum / Cell;
            Sum = Sum % Cell;
        }

        // Each tank step lowers the part by 7 units; a Move of zero still relaunches it to its
        // current spot.
        MovePart.Launch(MovePart.transform.position + (Range * Move));
    }
}
