/*
 * Game-side wrapper for using a gift item. UseBestGift remembers the item id and sends the request
 * to ServerBestGift. When the server replies, the callback adds the drops, removes one of the
 * remembered item and notifies listeners. Init must run first so the reply reaches the callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameBestGift : GameBase
{
    private static GameBestGift instance;
    public delegate void GameUseBestGiftCallBack(List<GameDropCtrl> drops);

    public event GameUseBestGiftCallBack gameUseBestGiftCallBack;

    /// <summary>
    /// Set by UseBestGift and read by the callback to know which item to decrement.
    /// </summary>
    private string itemId;

    private GameBestGift()
    {

    }

    public static GameBestGift Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameBestGift();
            }
            return instance;
        }
    }

    public override void Init()
    {
        base.Init();
        InitCallBack();
    }

    private void InitCallBack()
    {
        ServerBestGift.Instance.serverUseBestGiftCallBack += UseBestGiftCallBack;
    }

    public void UseBestGift(string itemId, string tempStr)
    {
        this.itemId = itemId;
        ServerBestGift.Instance.UseBestGift(itemId, tempStr);
    }

    private void UseBestGiftCallBack(List<GameDropCtrl> drops)
    {
        GameDrop.Instance.CheckDrop(drops);
        GameItemData.Instance.RemoveItemCount(itemId, 1);
        if (gameUseBestGiftCallBack != null)
        {
            gameUseBestGiftCallBack(drops);
        }
    }
}
