/*
 * Eases the ViewCamera vCa between a near and a far framing. SetZoomIn or SetZoomOut starts the
 * easing and picks the target, then every Update lerps Offset.z and Angle.x toward that target's
 * distance and pitch.
 */
using UnityEngine;

public class CityCameraMoveCtrl : MonoBehaviour {

	public static CityCameraMoveCtrl Ins;
	public ViewCamera vCa;

	private bool isPlay;
	private bool zoom =false;

	public float ZoomSpeed =10f;
	public float ZoomInDis=-60 ;
	public float ZoomOutDis=-110;


	public float ZoomInAg = 30f;			
	public float ZoomOutAg=41.5f;


	void Awake()
	{
		Ins = this;
	}

	
	void Update () {
		if (isPlay) {
			if(zoom)
				ZoomOut();
			else
				ZoomIn();
		}
	}

	public void SetZoomIn()
	{
		isPlay = true;
		zoom = false;
	}

	public void SetZoomOut()
	{
		isPlay = true;
		zoom = true;
	}
		
	
	private void ZoomIn()
	{
		// Each frame covers the fraction ZoomSpeed*deltaTime of the remaining gap: at 10 and 0.016
		// s, z moves 16% of the 50-unit gap, from -110 to -102.
		float z = Mathf.Lerp(vCa.Offset.z,ZoomInDis,ZoomSpeed * Time.deltaTime);
		float x = Mathf.Lerp(vCa.Angle.x,ZoomInAg,ZoomSpeed*Time.deltaTime);
		vCa.Offset.z = z;
		vCa.Angle.x = x;
	}
	
	private void ZoomOut()
	{
		float z = Mathf.Lerp(vCa.Offset.z,ZoomOutDis,ZoomSpeed * Time.deltaTime);
		float x = Mathf.Lerp(vCa.Angle.x,ZoomOutAg,ZoomSpeed*Time.deltaTime);
		vCa.Offset.z = z;
		vCa.Angle.x = x;

	}

	public void CityCameraControl(bool isDisplay)
	{
		this.vCa.CurrentCamera.enabled = isDisplay;
	}

}
