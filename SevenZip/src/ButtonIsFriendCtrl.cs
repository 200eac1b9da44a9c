/*
 * Keeps exactly one of two button groups active: FriendRoot when setButtonActive gets true,
 * NoFriendRoot otherwise.
 */
using UnityEngine;

public class ButtonIsFriendCtrl : MonoBehaviour {
	
	public GameObject FriendRoot ;
	public GameObject NoFriendRoot ;
	
	void OnDestroy()
	{
		FriendRoot = null;
		NoFriendRoot = null;
	}
	
	public void setButtonActive(bool isFriend)
	{
		
		if(isFriend)
		{
			FriendRoot.SetActive(true);
			NoFriendRoot.SetActive(false);
		}
		else
		{
			FriendRoot.SetActive(false);
			NoFriendRoot.SetActive(true);
		}
	}
}
