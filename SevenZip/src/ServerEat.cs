/*
 * Records whether each of two eat slots has been used, in one lazily created shared instance. Eat
 * sends the request through ServerHelper; on success, EatHandler marks the slot, updates stamina
 * and notifies listeners with the slot index.
 */
using UnityEngine;

public class ServerEat
{
    private static ServerEat instance;

    public bool[] result = new bool[2];

    public event ServerEatOKCallBack serverEatOKCallBack;

    private ServerEat(){}

    public static ServerEat Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ServerEat();
            }
            return instance;
        }
    }

    public void InitData(ServerCDCtrl[] cdList)
    {
        // cdList needs at least six entries; a nonzero count at index 4 marks slot 0, and one at
        // index 5 marks slot 1.
        if (cdList[4].count == 0)
            result[0] = false;
        else
            result[0] = true;
        if (cdList[5].count == 0)
            result[1] = false;
        else
            result[1] = true;
    }

    public void Eat(int index)
    {
        ServerHelper.Instance.Eat(index, EatHandler);
    }

    public void EatHandler(Response res)
    {
        if (res.errorMsg != GameErrorType.NO_ERROR)
        {
            return;
        }
        // res.value holds the new stamina as integer text; args[0] is the slot index and must be 0
        // or 1 to fit result.
        int stamina = int.Parse(res.value);
        int index = (int)res.args[0];
        result[index] = true;
	    ServerPlayer.Instance.UpdatePlayerStamina(stamina);
        if (serverEatOKCallBack != null)
        {
            serverEatOKCallBack(index);
        }
    }

    public delegate void ServerEatOKCallBack(int index);

}
