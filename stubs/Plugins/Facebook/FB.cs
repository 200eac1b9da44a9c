// Stand-in for the Facebook SDK's FB, FBResult and delegates: not signed in unless a test signs in.
using System;
using System.Collections.Generic;
using Facebook;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();

	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}
}

public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }

	public string Error { get; private set; }
}

public static class FB
{
	static string userName;

	public static bool IsLoggedIn { get; private set; }

	public static string UserId { get; private set; }

	public static string AccessToken { get; private set; }

	/// <summary>
	/// Signs in for a test: the next Login and "/me" call answer for this user.
	/// </summary>
	public static void SignInForTest(string userId, string accessToken, string name)
	{
		IsLoggedIn = true;
		UserId = userId;
		AccessToken = accessToken;
		userName = name;
	}

	public static void Init(InitDelegate onInitComplete)
	{
		FBCallbacks.Later(() => onInitComplete());
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		FBResult result;
		if (IsLoggedIn)
		{
			result = new FBResult(Facebook.MiniJSON.Json.Serialize(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", UserId }, { "access_token", AccessToken } }));
		}
		else
		{
			// no Facebook app on this machine: the login dialog counts as cancelled
			result = new FBResult("{\"is_logged_in\":false,\"cancelled\":true}");
		}
		FBCallbacks.Later(() => callback(result));
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = null;
		AccessToken = null;
		userName = null;
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback)
	{
		FBResult result;
		if (!IsLoggedIn)
		{
			result = new FBResult(null, "not signed in");
		}
		else if (query == "/me" && method == HttpMethod.GET)
		{
			result = new FBResult(Facebook.MiniJSON.Json.Serialize(new Dictionary<string, object> { { "id", UserId }, { "name", userName } }));
		}
		else
		{
			result = new FBResult(null, "unsupported request: " + method + " " + query);
		}
		FBCallbacks.Later(() => callback(result));
	}
}

/// <summary>
/// The SDK's own scene object: answers come back on a later frame, as from the SDK.
/// </summary>
class FBCallbacks : MonoBehaviour
{
	static FBCallbacks host;
	readonly List<Action> pending = new List<Action>();

	public static void Later(Action action)
	{
		if (host == null)
		{
			GameObject go = new GameObject("UnityFacebookSDKPlugin");
			UnityEngine.Object.DontDestroyOnLoad(go);
			host = go.AddComponent<FBCallbacks>();
		}
		host.pending.Add(action);
	}

	void Update()
	{
		Action[] now = pending.ToArray();
		pending.Clear();
		foreach (Action action in now)
		{
			action();
		}
	}
}
