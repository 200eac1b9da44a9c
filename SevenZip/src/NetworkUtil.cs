/*
 * Builds a Unity WWW POST request: the URL passes through Encryt, which returns it unchanged, and
 * the shared NetBase.hash headers carry msgID under "msg".
 */
using System.Security.Cryptography;
using UnityEngine;


public class NetworkUtil
{

	public static  void Post(int msgID, out WWW url, byte[] bytes, string requestUrl)
	{

		requestUrl = Encryt(requestUrl);

		NetworkGameObject.AddStr("_____Post:"+requestUrl);


		// NetBase.hash outlives each call, so an existing key is overwritten, since Add would
		// throw on a repeat.
		if (NetBase.hash.ContainsKey("msg"))
		{
		
			
			NetBase.hash["msg"] = msgID;
			
			
		}
		else
		{
			NetBase.hash.Add("msg", msgID);
			
			
		}

		WWWForm f = new WWWForm();
		f.AddField ("1", "1");
		byte[] b = f.data;

		url = new WWW(requestUrl,b, NetBase.hash);

	}


	 public static string Encryt(string content)
	{
		return content;
	}

}
