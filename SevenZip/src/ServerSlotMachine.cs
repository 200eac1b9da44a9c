/*
 * Exposes a single shared slot machine component with no behaviour, plus a data class holding a
 * times count.
 */
using UnityEngine;


public class ServerSlotMachine : MonoBehaviour 
{
    private static ServerSlotMachine instance;
    private ServerSlotMachine()
    { }
    public static ServerSlotMachine Instance
    {
        get { return instance ?? (instance = new ServerSlotMachine()); }
    }
    
}

public class ServerSlotMachineCtrl
{
    public int times;
}
