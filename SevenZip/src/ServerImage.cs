/*
 * Caches player icon textures by role id in memory and on disk. Init must run first, because both
 * dictionaries stay null until it creates them. LoadIcon queues an id in loadDic. LoadIconHandler
 * takes the server response for that id and decodes the bytes into a texture, which it stores in
 * imageDic and writes under persistentDataPath. It then records the MD5 of the downloaded bytes in
 * PlayerPrefs under the role id, raises the own-player or other-player event, and removes the id
 * from the queue. GetImage serves memory first, and reads the disk copy only when the caller's MD5
 * equals the saved one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ServerImage {

	private static ServerImage instance;
	
	public static ServerImage Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new ServerImage();
			}
			return instance;
		}
	}

	public Dictionary<string,Texture>imageDic;

	/// <summary>
	/// Pending role ids. The values stay null and only the keys matter.
	/// </summary>
	public Dictionary<string,Texture>loadDic;
    public Texture defultIcon;
	
	private ServerImage()
	{
		
	}
	
	/// <summary>
	/// 初始化数据。
	/// </summary>
	public void Init()
	{
		imageDic = new Dictionary<string, Texture>();
        loadDic = new Dictionary<string, Texture>();
        // GetImage returns this when it is given no MD5.
        defultIcon = GameUIManager.Instance.defaultIcon;
	}
	
	#region 加载图片。
	/// <summary>
	/// 先添加到加载字典中，载入成功再替换。
	/// </summary>
	/// <param name="role_id">玩家的角色ID</param>
	public void LoadIcon(string role_id)
	{
        if (loadDic == null)
        {
            Debug.Log("NULL");
        }
		if(!loadDic.ContainsKey(role_id))
		{
			// A repeated id is queued only once.
			loadDic.Add(role_id,null);
		}
	}
	
	/// <summary>
	/// 加载图片回调函数，添加到内存字典中。
	/// 分别返回OK 和 Error 的路径。
	/// </summary>
	/// <param name="res"></param>
	public  void LoadIconHandler(Response res)
	{
		string role_id = res.args[0].ToString();
        // The 1x1 size is a placeholder; LoadImage resizes the texture to the decoded image.
        Texture2D texture = new Texture2D(1, 1);

        Texture tex;
		string md5 = "";
		switch(res.errorMsg)
		{
		case GameErrorType.NO_ERROR:   // 正常下载。
	        texture.LoadImage(res.bytes);
			// The lookup needs role_id to be queued in loadDic, otherwise it throws
			// KeyNotFoundException. The value read is replaced at once by the decoded texture.
			tex = loadDic[role_id];
			tex = texture;
			if(imageDic.ContainsKey(role_id))
			{
				imageDic[role_id] = tex;
			}else
			{
				imageDic.Add(role_id,tex);
			}
			
			// The hash is taken over the raw downloaded bytes, not the PNG that WriteImage saves.
			// GetImage therefore matches its md5 argument against the hash of what was downloaded.
			md5 = GameTools.GetMd5Str(res.bytes);
            WriteImage(role_id, tex);
			PlayerPrefs.SetString(role_id,md5);

            // The local player's own events carry no role id; other players' events pass it, so
            // listeners know which icon arrived or failed.
            if (role_id.Equals(GamePlayer.Instance.data.playerId))
            {
                if (serverGetPlayerIconOKCallBack != null)
                {
                    serverGetPlayerIconOKCallBack();
                }
            }
            else
            {
                if (serverGetOtherPlayerIconOKCallBack != null)
                {
                    serverGetOtherPlayerIconOKCallBack(role_id);
                }
            }
			
			break;
		default:// 错误流程。
            if (role_id.Equals(GamePlayer.Instance.data.playerId))
            {
                if (serverGetPlayerIconErrorCallBack != null)
                {
                    serverGetPlayerIconErrorCallBack(res.errorMsg);
                }
            }
            else
            {
                if (serverGetOtherPlayerIconErrorCallBack != null)
                {
                    serverGetOtherPlayerIconErrorCallBack(res.errorMsg, role_id);
                }
            }
			
			break;
		}


		// This runs after both success and error, so a failed id also leaves the queue.
		loadDic.Remove(role_id);
		if(loadDic.Keys.Count != 0)
		{
			foreach(string key in loadDic.Keys)
			{
				LoadIcon(key);
				break;
			}
		}
	}

	#endregion


	
	
	#region 从内存获取图片。
	/// <summary>
	/// 获取图片.需要判断md5 样式是否更新。
	/// md5为空返回默认图片，未取到图片返回null。
	/// </summary>
	/// <param name="roleId"></param>
	/// <param name="md5"></param>
	/// <returns></returns>
	public Texture GetImage(string roleId,string md5)
	{
		// A null or empty md5 returns defultIcon before any lookup.
		if(md5 == null || md5.Equals(string.Empty))
		{
			return defultIcon;
			
		}
		string fileName = "icon_"+roleId.ToString();
		// A memory hit is returned without checking md5; only a later LoadIconHandler call
		// replaces it.
		if(imageDic.ContainsKey(roleId))
		{
			Debug.Log("从内存中取到图片 ： " + roleId);
			return imageDic[roleId];
		}else
		{
			// 检查是否有这个图片
			if(PlayerPrefs.HasKey(roleId.ToString()))
			{
				string local_md5 = PlayerPrefs.GetString(roleId.ToString());
                Debug.Log("从本地取到图片 ： " + roleId);
                // Example: md5 "a1" with a stored "a1" reads the file and caches it. A stored "b2"
                // logs the mismatch and returns null, as does a missing file.
                if (md5 == local_md5)
                {
                    Debug.Log("md5 一致");
                    Texture tex = ReadImage(roleId);
                    if (tex != null)
                    {
                        imageDic.Add(roleId, tex);
                        return tex;
                    }
                    else
                    {
                        Debug.Log("本地没有图片 ： " + roleId);
                    }
                    return null;
                    
                }
				else
				{
					Debug.Log("md5 不一致");
					Debug.Log("服务器MD5 -----》" + md5);
					Debug.Log("本地MD5 -----》" + local_md5);
				}
			}
            else
            {
                Debug.Log("本地没有图片 ： " + roleId);
            }
			return null;
		}
	}
	#endregion

    public Texture ReadImage(string roleId)
    {
        try
        {
            // The path is persistentDataPath/roleId.jpg, the same name WriteImage uses.
            FileStream tex = new FileStream(Application.persistentDataPath + "/" + roleId + ".jpg", FileMode.Open, FileAccess.Read);
            byte[] textureBytes = new byte[tex.Length];
            tex.Read(textureBytes, 0, (int)tex.Length);
            tex.Close();
            Texture2D texture = new Texture2D(1, 1);
            texture.LoadImage(textureBytes);

            return texture;
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    public void WriteImage(string roleId, Texture tex)
    {


        string fileName = Application.persistentDataPath + "/" + roleId + ".jpg";

        // FileMode.Create overwrites an earlier file for the same role id.
        FileStream texWrite = new FileStream(fileName, FileMode.Create, FileAccess.Write);

        // The cast requires tex to be a Texture2D. The saved bytes are PNG even though the name
        // ends in .jpg, and LoadImage decodes either format.
        byte[] texData = ((Texture2D)tex).EncodeToPNG();

        texWrite.Write(texData, 0, texData.Length);
        texWrite.Close();

        // This hash of the PNG bytes is only logged; PlayerPrefs keeps the hash computed in
        // LoadIconHandler.
        string md5 = GameTools.GetMd5Str(texData);

        Debug.Log(md5);

        Debug.Log("写入文件" + fileName);
    }

    public event ServerGetPlayerIconOKCallBack serverGetPlayerIconOKCallBack;

    public event ServerGetPlayerIconErrorCallBack serverGetPlayerIconErrorCallBack;

    public event ServerGetOtherPlayerIconOKCallBack serverGetOtherPlayerIconOKCallBack;

    public event ServerGetOtherPlayerIconErrorCallBack serverGetOtherPlayerIconErrorCallBack;

    public delegate void ServerGetPlayerIconOKCallBack();
    public delegate void ServerGetPlayerIconErrorCallBack(GameErrorType error);

    public delegate void ServerGetOtherPlayerIconOKCallBack(string roleId);
    public delegate void ServerGetOtherPlayerIconErrorCallBack(GameErrorType error, string roleId);
}
