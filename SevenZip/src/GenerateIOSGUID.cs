using UnityEngine;

/// <summary>
/// Device id on iOS: answered, as the native side does, by a message to the named object's
/// GenerateIosGuidCallBack.
/// </summary>
public class GenerateIOSGUID
{
	public static void GenerateIOSGuid(string receiveObjName)
	{
		GameObject receiver = GameObject.Find(receiveObjName);
		receiver.SendMessage("GenerateIosGuidCallBack", GUIDGenerator.GetDeviceGUID());
	}
}
