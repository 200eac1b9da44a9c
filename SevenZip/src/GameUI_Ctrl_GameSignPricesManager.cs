/*
 * Numbers each sign-in slot by its position in signPrices and then initialises it, so slot i shows
 * GameSign item i.
 */
using UnityEngine;

public class GameUI_Ctrl_GameSignPricesManager : MonoBehaviour {

    public GameUI_Ctrl_GameSignPrices[] signPrices;

    public void Init()
    {
        for (int i = 0; i < signPrices.Length; i++)
        {
            GameUI_Ctrl_GameSignPrices go = signPrices[i];
            go.index = i;
            go.Init();
        }
    }

}
