/*
 * Uses a gift item through ServerHelper; the reply body is decoded as a JSON list of DropCtrl and
 * passed through ServerDrops.CheckDrop. One of the used item is removed from ServerItem, and
 * subscribers receive the resulting GameDropCtrl list.
 */
using System.Collections.Generic;

public class ServerBestGift
{
		
	//请求成功回调事件
	public delegate void ServerUseBestGiftCallBack(List<GameDropCtrl> drops);
	public event ServerUseBestGiftCallBack serverUseBestGiftCallBack;
	
	//请求错误回调事件
	public delegate void ServerUseBestGiftErrorCallBack(GameErrorType type);
	public event ServerUseBestGiftErrorCallBack serverUseBestGiftErrorCallBack;
	
	private static ServerBestGift instance;
	
	public static ServerBestGift Instance{
		get{
			if(instance == null){
				instance = new ServerBestGift();
			}
			
			return instance;
		}
	}
	
	private ServerBestGift()
	{
	}
	
	private string itemId;
	
	public void UseBestGift(string itemId,string tempStr){
		// Only the latest item id is kept, so the handler decrements whichever item the most
		// recent UseBestGift call named.
		this.itemId = itemId;
		ServerHelper.Instance.UserBestGift(itemId,tempStr,UseBestGiftHandler);
	}
	
	private void UseBestGiftHandler(Response res){
		List<DropCtrl> tempDropList = JsonUtil.DeserializeObject<List<DropCtrl>>(res.value);
		
		List<GameDropCtrl> drops = ServerDrops.Instance.CheckDrop(tempDropList);
		
		ServerItem.Instance.RemoveItemCount(itemId,1);
		
		if(serverUseBestGiftCallBack != null){
			serverUseBestGiftCallBack(drops);
		}
	}
}
