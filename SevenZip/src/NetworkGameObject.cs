/*
 * Keeps its object across scene loads, runs NetworkCtrl.Init once on Awake, then
 * NetworkCtrl.UpdateHandler every frame.
 */
using UnityEngine;
public class NetworkGameObject :MonoBehaviour
{
	public static string str = string.Empty;
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		NetworkCtrl.Init();
		
	}

	void Start()
	{
	}
	void Update()
	{
		NetworkCtrl.UpdateHandler();
	}
	
	public static void AddStr(string _str)
	{
	}

	void  OnGUI()
	{
	}
}
