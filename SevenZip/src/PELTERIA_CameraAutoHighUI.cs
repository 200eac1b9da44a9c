/*
 * Every frame, also in edit mode, grows x and y scale when the screen is narrower than
 * BaseWidth/BaseHeight, and otherwise resets it to one.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PELTERIA_CameraAutoHighUI : MonoBehaviour
{
	Camera TargetCamera;
	public float chazhi;
	public float bSize;
	public float Tsize;
	public float BaseHeight = 960;
	public float BaseWidth = 640;

	void Awake ()
	{
		TargetCamera = NGUITools.FindCameraForLayer(gameObject.layer);
	}

	void Update ()
	{
		CheckSize();
	}
	
	//将界面适应屏幕高度
	public void CheckSize()
	{
		bSize = (float)Screen.width/(float)Screen.height;
		Tsize = BaseWidth / BaseHeight;
		if(Tsize > bSize)
		{
			// E.g. a 0.667 base against a 0.5625 screen gives a gap of 0.104 and a scale of 1.21.
			chazhi = Tsize - bSize;
			transform.localScale = new Vector3((1+chazhi*2),(1+chazhi*2),1);
		}
		else
		{
			transform.localScale = Vector3.one;
		}
	}

}
