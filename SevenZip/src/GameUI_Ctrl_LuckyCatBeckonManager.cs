/*
 * Holds the beckon panels and hides its own object when Close is called.
 */
using UnityEngine;

public class GameUI_Ctrl_LuckyCatBeckonManager : MonoBehaviour 
{
	public GameUI_Ctrl_LuckyCatBeckon[] beckons;
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
	

}
