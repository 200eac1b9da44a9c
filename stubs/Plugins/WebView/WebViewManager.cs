// Stand-in for the native web view plug-in's WebViewManager: no web view on this machine, the page is logged.
using UnityEngine;

public class WebViewManager : MonoBehaviour
{
	public void ShowWebViewByHou(string url, int left, int top, int right, int bottom, string callbackObjectName)
	{
		Debug.Log("WebViewManager.ShowWebViewByHou " + url);
	}
}
