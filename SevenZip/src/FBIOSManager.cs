/*
 * Platform component with no overrides, so base SDKPlatformBase behaviour applies unchanged.
 */
using UnityEngine;
using System.Security.Cryptography;

public class FBIOSManager : SDKPlatformBase {
	private int appId;
	private string uId = string.Empty;
}
