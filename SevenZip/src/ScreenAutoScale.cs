/*
 * Sets the NGUI UIRoot manualHeight from the screen aspect ratio. At 1.5 or narrower it uses 960
 * divided by the aspect (4:3 gives 720); wider screens use 640.
 */
using UnityEngine;

public class ScreenAutoScale : MonoBehaviour
{
	private const float DEFAULTSCREENRATE = 1.5f;

	UIRoot mRoot;

	// Use this for initialization
	void Awake ()
	{
		mRoot = gameObject.GetComponent<UIRoot>();
		if( null == mRoot )
		{
			Debug.LogError("Line 22 ---< ScreenAutoScale.cs >--- | mRoot == null!");
			return;
		}
		float rate = ( Screen.width * 1.0f ) / Screen.height;
		if( rate <= DEFAULTSCREENRATE )
		{
			mRoot.manualHeight = (int)(960f/rate);
		}
		else
		{
			mRoot.manualHeight = 640;
		}
	}
}
