/*
 * Stretches this transform to the UI camera's view once in Start, also in edit mode. The pixel
 * rect's xMax,yMax corner is converted to world space, and for each enabled axis the local scale
 * becomes twice that coordinate, e.g. corner x 1.5 gives scale 3.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PELTERIA_AutoLocalScale : MonoBehaviour
{
	public bool Height = false;
	public bool Width = false;
	public Camera uiCamera;

	private Transform mTrans;
	private Rect mRect;

    void Start ()
	{
		mTrans = transform;
		if (uiCamera == null)uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);

		UpDateScale();
	}

	private void UpDateScale ()
	{
		mRect = uiCamera.pixelRect;
		
		Vector3 LeftTop = new Vector3(mRect.xMax, mRect.yMax, 0f);
		LeftTop.x = Mathf.Round(LeftTop.x);
		LeftTop.y = Mathf.Round(LeftTop.y);

		LeftTop = uiCamera.ScreenToWorldPoint(LeftTop);
		
		Vector3 lsca = mTrans.localScale;
		if(Width){
			lsca.x = LeftTop.x * 2f;
		}
		if(Height){
			lsca.y = LeftTop.y * 2f;
		}

		mTrans.localScale = lsca;
	}
}
