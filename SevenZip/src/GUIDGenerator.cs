using UnityEngine;
using System.Collections;

/// <summary>
/// Device id on Android. The id is made once for the device and kept; it is handed to
/// getGUIDOKCallBack one frame after GenerateGUID, so a caller may subscribe after asking.
/// </summary>
public class GUIDGenerator : MonoBehaviour
{
	public delegate void GetGUIDOKCallBack(string id);
	public event GetGUIDOKCallBack getGUIDOKCallBack;

	public const string GUIDKey = "DeviceGUID";

	private static GUIDGenerator ins;
	public static GUIDGenerator Ins
	{
		get
		{
			if (ins == null)
			{
				GameObject go = new GameObject("GUIDGenerator");
				DontDestroyOnLoad(go);
				ins = go.AddComponent<GUIDGenerator>();
			}
			return ins;
		}
	}

	/// <summary>
	/// The id kept for this device, made the first time it is asked for.
	/// </summary>
	public static string GetDeviceGUID()
	{
		if (!PlayerPrefs.HasKey(GUIDKey))
		{
			PlayerPrefs.SetString(GUIDKey, System.Guid.NewGuid().ToString("N"));
			PlayerPrefs.Save();
		}
		return PlayerPrefs.GetString(GUIDKey);
	}

	public void GenerateGUID()
	{
		StartCoroutine(IEGenerateGUID());
	}

	IEnumerator IEGenerateGUID()
	{
		yield return null;
		string id = GetDeviceGUID();
		if (getGUIDOKCallBack != null)
			getGUIDOKCallBack(id);
	}
}
