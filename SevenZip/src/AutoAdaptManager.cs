/*
 * Places two corner transforms around the UI camera's view once the scene starts. Awake takes the
 * UI camera from the main UI manager and gives it to the viewport. Start then sets the corners
 * from that camera's size.
 */
using UnityEngine;


public class AutoAdaptManager : MonoBehaviour
{
	public Camera my3dCamera;

    private void Awake() {
        uiCamera = GameUI_MainManager.uiManager.uiCamera;
        viewPort.sourceCamera = uiCamera;
    }

	public Transform topLeftTr;
	public Transform bottomRightTr;
	private float width;
	private float height;
	private float referenceSize;//参考分辨率大小,长边

	private float oriScaleSize;//原始比例大小 

    private Camera uiCamera;
    public UIViewport viewPort;

	void Start ()
	{
		SetScreenSize();
    }

	void Update()
	{
	}

	private void SetScreenSize()
	{
		// Awake must run first, because it sets uiCamera. For a 1280x720 camera the corners land
		// at (-640, 480) and (640, -480). For a width of 500, the width is raised to 640, giving x
		// = ±320. The height always ends as 960.
		width = uiCamera.pixelWidth;
		height = uiCamera.pixelHeight;
		referenceSize = height;
		if (referenceSize < 960f) {
			referenceSize = 960f;
		}
		if (width < 640f) {
			width = 640f;
		}
        referenceSize = 960;
		//将相机的左上角和右下角移植到相对屏幕坐标的左上角和右下角
		topLeftTr.localPosition = new Vector3(-width / 2f,referenceSize/2f, 0);
		bottomRightTr.localPosition = new Vector3(width / 2f,-referenceSize/2f, 0);
	}
}
